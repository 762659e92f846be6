using System;
using System.Security.Cryptography;
using System.Text;

namespace Talrevan.Security
{
	/// <summary>
	/// Hash helpers.
	/// </summary>
	public sealed class CryptoUtils
	{
		private CryptoUtils()
		{
		}

		/// <summary>
		/// The MD5 hash of the UTF-8 text as 32 hex digits.
		/// </summary>
		public static string MD5HashString(string text)
		{
			byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(text));
			return BitConverter.ToString(hash).Replace("-", "");
		}
	}
}
