// Stand-in for the Talrevan business web services: serves AuthenticationWebService.asmx,
// CompanyWebService.asmx and CommunicationWebService.asmx at http://localhost:PORT/ from an
// ASP.NET host in this process (HttpListener in front, HttpRuntime behind), with its data in the
// XML files of the folder it is given.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace Talrevan.Stubs.BusinessServer
{
	public class Program
	{
		/// <summary>
		/// BusinessServer.exe DATA_FOLDER [PORT]; port 9009 by default.
		/// </summary>
		public static void Main(string[] args)
		{
			int port = args.Length > 1 ? int.Parse(args[1]) : 9009;
			Start(args[0], port);
			Console.WriteLine("Talrevan business server stand-in at http://localhost:{0}/ with data in {1}", port, Path.GetFullPath(args[0]));
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Starts serving on a background thread and returns.
		/// </summary>
		public static void Start(string dataFolder, int port)
		{
			string physicalDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
			AspNetHost host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", physicalDir);
			host.Initialize(Path.GetFullPath(dataFolder));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread thread = new Thread(delegate() {
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(delegate(object state) { Serve(host, (HttpListenerContext)state); }, context);
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private static void Serve(AspNetHost host, HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			byte[] body = new byte[0];
			if (request.HasEntityBody)
			{
				MemoryStream buffer = new MemoryStream();
				byte[] chunk = new byte[8192];
				int read;
				while ((read = request.InputStream.Read(chunk, 0, chunk.Length)) > 0)
					buffer.Write(chunk, 0, read);
				body = buffer.ToArray();
			}
			Hashtable headers = new Hashtable();
			foreach (string name in request.Headers.AllKeys)
				headers[name] = request.Headers[name];
			int status;
			Hashtable responseHeaders;
			byte[] response = host.Process(request.HttpMethod, request.Url.AbsolutePath, request.Url.Query.TrimStart('?'), headers, body, out status, out responseHeaders);
			context.Response.StatusCode = status;
			foreach (DictionaryEntry header in responseHeaders)
			{
				if ((string)header.Key == "Content-Type")
					context.Response.ContentType = (string)header.Value;
				else if ((string)header.Key != "Content-Length" && (string)header.Key != "Transfer-Encoding")
					context.Response.Headers[(string)header.Key] = (string)header.Value;
			}
			context.Response.ContentLength64 = response.Length;
			context.Response.OutputStream.Write(response, 0, response.Length);
			context.Response.Close();
		}
	}
}
