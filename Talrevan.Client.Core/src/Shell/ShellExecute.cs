using System;
using System.Diagnostics;

namespace Talrevan.Client.Shell
{
	/// <summary>
	/// Opens a document, web address or mailto: address with the program the system gives it.
	/// </summary>
	public class ShellExecute
	{
		string path = string.Empty;

		public string Path {
			get {
				return path;
			}
			set {
				path = value;
			}
		}

		/// <summary>
		/// On Unix through xdg-open, found on the PATH.
		/// </summary>
		public void Execute()
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix) {
				ProcessStartInfo startInfo = new ProcessStartInfo("xdg-open", "\"" + path + "\"");
				startInfo.UseShellExecute = false;
				Process.Start(startInfo);
			} else {
				Process.Start(path);
			}
		}
	}
}
