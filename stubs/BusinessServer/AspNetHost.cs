// Part of the business server stand-in: the ASP.NET application domain and the request that
// carries one HTTP exchange into it.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;

using Talrevan.Business.Application.Services;
using Talrevan.Business.Security;

namespace Talrevan.Stubs.BusinessServer
{
	/// <summary>
	/// Lives in the ASP.NET application domain and runs requests there.
	/// </summary>
	public class AspNetHost : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Opens the data; the server signs principals in against its own users.
		/// </summary>
		public void Initialize(string dataFolder)
		{
			Store.Open(dataFolder);
			ServiceFactory.Register(typeof(IAuthenticationService), new AuthenticationWebService());
		}

		public byte[] Process(string verb, string path, string query, Hashtable headers, byte[] body, out int status, out Hashtable responseHeaders)
		{
			Request request = new Request(verb, path, query, headers, body);
			HttpRuntime.ProcessRequest(request);
			request.Done.WaitOne();
			status = request.Status;
			responseHeaders = request.ResponseHeaders;
			return request.Response.ToArray();
		}
	}

	/// <summary>
	/// One request handed to HttpRuntime, with the response kept in memory.
	/// </summary>
	public class Request : SimpleWorkerRequest
	{
		private string verb;
		private Hashtable headers;
		private byte[] body;
		public int Status = 200;
		public Hashtable ResponseHeaders = new Hashtable();
		public MemoryStream Response = new MemoryStream();
		public ManualResetEvent Done = new ManualResetEvent(false);

		public Request(string verb, string path, string query, Hashtable headers, byte[] body)
			: base(path.TrimStart('/'), query, new StringWriter())
		{
			this.verb = verb;
			this.headers = headers;
			this.body = body;
		}

		/// <summary>
		/// Reports the verb it was given, where SimpleWorkerRequest always reports GET.
		/// </summary>
		public override string GetHttpVerbName()
		{
			return verb;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return (string)headers[GetKnownRequestHeaderName(index)];
		}

		public override string GetUnknownRequestHeader(string name)
		{
			return (string)headers[name];
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			ArrayList unknown = new ArrayList();
			foreach (DictionaryEntry header in headers)
				if (GetKnownRequestHeaderIndex((string)header.Key) < 0)
					unknown.Add(new string[] { (string)header.Key, (string)header.Value });
			return (string[][])unknown.ToArray(typeof(string[]));
		}

		public override byte[] GetPreloadedEntityBody()
		{
			return body;
		}

		/// <summary>
		/// Marks the whole body as preloaded, where the HttpWorkerRequest default is false, so
		/// ASP.NET takes the body from GetPreloadedEntityBody and reads no more.
		/// </summary>
		public override bool IsEntireEntityBodyIsPreloaded()
		{
			return true;
		}

		public override void SendStatus(int statusCode, string statusDescription)
		{
			Status = statusCode;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			ResponseHeaders[GetKnownResponseHeaderName(index)] = value;
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			ResponseHeaders[name] = value;
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			Response.Write(data, 0, length);
		}

		public override void EndOfRequest()
		{
			Done.Set();
		}
	}
}
