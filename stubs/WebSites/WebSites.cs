// Stand-in for the job and trade sites the search engines read: an HTTP proxy on 127.0.0.1 that
// answers every request from the files of a folder. A GET of http://host/path?query is the file
// host/path?query of the folder (host/path/index.htm for a path ending in /); a POST adds "#" and
// the body to that name. What is not there is a 404. Each request is appended to Requests.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Talrevan.Stubs.WebSites
{
	public class WebSites
	{
		private string folder;
		private TcpListener listener;
		/// <summary>
		/// "GET url" or "POST url body" of every request, in order.
		/// </summary>
		public ArrayList Requests = ArrayList.Synchronized(new ArrayList());

		/// <summary>
		/// WebSites.exe FOLDER [PORT]; port 8118 by default.
		/// </summary>
		public static void Main(string[] args)
		{
			WebSites sites = new WebSites(args[0], args.Length > 1 ? int.Parse(args[1]) : 8118);
			Console.WriteLine("Web sites stand-in: proxy 127.0.0.1:{0} serving {1}", sites.Port, Path.GetFullPath(args[0]));
			while (true)
			{
				Thread.Sleep(1000);
				while (sites.Requests.Count > 0)
				{
					Console.WriteLine(sites.Requests[0]);
					sites.Requests.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Starts serving the folder on the port (0: a free one).
		/// </summary>
		public WebSites(string folder, int port)
		{
			this.folder = folder;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread thread = new Thread(new ThreadStart(Accept));
			thread.IsBackground = true;
			thread.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public void Stop()
		{
			listener.Stop();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(new WaitCallback(Serve), client);
				}
			}
			catch (SocketException)
			{
				// stopped
			}
		}

		private void Serve(object state)
		{
			using (TcpClient client = (TcpClient)state)
			{
				NetworkStream stream = client.GetStream();
				string[] head = ReadHead(stream).Split(new string[] { "\r\n" }, StringSplitOptions.None);
				string[] requestLine = head[0].Split(' ');
				int length = 0;
				foreach (string header in head)
					if (header.ToLower().StartsWith("content-length:"))
						length = int.Parse(header.Substring(15).Trim());
				byte[] body = new byte[length];
				for (int read = 0; read < length; )
					read += stream.Read(body, read, length - read);
				string method = requestLine[0];
				Uri url = new Uri(requestLine[1]);
				string name = url.Host + url.AbsolutePath + (url.AbsolutePath.EndsWith("/") ? "index.htm" : "") + url.Query;
				if (method == "POST")
					name += "#" + Encoding.ASCII.GetString(body);
				Requests.Add((method + " " + requestLine[1] + " " + Encoding.ASCII.GetString(body)).Trim());
				string file = Path.Combine(folder, name);
				byte[] content = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not found: " + name);
				string status = File.Exists(file) ? "200 OK" : "404 Not Found";
				byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(response, 0, response.Length);
				stream.Write(content, 0, content.Length);
			}
		}

		private static string ReadHead(NetworkStream stream)
		{
			StringBuilder head = new StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0)
					break;
				head.Append((char)b);
			}
			return head.ToString();
		}
	}
}
