/*
 * Checks whether a file exists at a path, through File.Exists.
 */
using System;
using System.IO;

namespace Talrevan.Client.Core.Services
{
	/// <summary>
	/// File helpers.
	/// </summary>
	public class FileUtilityService
	{
		public bool TestFileExists(string filename)
		{
			return File.Exists(filename);
		}
	}
}
