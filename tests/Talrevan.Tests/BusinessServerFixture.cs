using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

using Talrevan.Business.Security;
using Talrevan.Security;

namespace Talrevan.Tests
{
	/// <summary>
	/// Starts the business server stand-in on a free port over a fresh copy of its seed data.
	/// </summary>
	public class BusinessServerFixture : IDisposable
	{
		public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "talrevan-" + Guid.NewGuid());
		public readonly int Port;
		private Process server;

		public BusinessServerFixture()
		{
			string root = Path.GetDirectoryName(typeof(BusinessServerFixture).Assembly.Location);
			while (!File.Exists(Path.Combine(root, "Talrevan.sln")))
				root = Path.GetDirectoryName(root);
			string serverFolder = Path.Combine(root, "stubs/BusinessServer");
			Directory.CreateDirectory(DataFolder);
			foreach (string file in Directory.GetFiles(Path.Combine(serverFolder, "data")))
				File.Copy(file, Path.Combine(DataFolder, Path.GetFileName(file)));

			// Port 0 lets the system choose a free port; the listener is stopped at once so the
			// server process can bind that port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(serverFolder, "bin/Debug/BusinessServer.exe") + "\" \"" + DataFolder + "\" " + Port);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			server = Process.Start(start);
			// Blocks until the server prints its first line, which must name its own URL with this
			// port.
			string line = server.StandardOutput.ReadLine();
			Assert.True(line != null && line.Contains("http://localhost:" + Port), "the stand-in did not start: " + line);
		}

		/// <summary>
		/// Points the proxies at the stand-in and signs the caller in as its seeded user.
		/// </summary>
		public void Use()
		{
			AppSettings.Set("Business.Authentication.AuthenticationWebService", Url("AuthenticationWebService.asmx"));
			ServiceFactory.CallerCredentials = new CallerCredentials("demo", "demo", "");
		}

		public string Url(string asmx)
		{
			return "http://localhost:" + Port + "/" + asmx;
		}

		public void Dispose()
		{
			server.Kill();
			server.WaitForExit();
		}
	}

	[CollectionDefinition("BusinessServer")]
	public class BusinessServerCollection : ICollectionFixture<BusinessServerFixture>
	{
	}
}
