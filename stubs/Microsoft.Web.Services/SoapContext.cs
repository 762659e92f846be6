// Stand-in for the Web Services Enhancements (WSE) members that Talrevan's
// WebServiceSecurityExtension calls: the security elements of the WS-Security header
// (http://schemas.xmlsoap.org/ws/2002/07/secext) of the SOAP request being served. A Signature is
// read with the UsernameToken its key info refers to and whether it signs that token; the
// signature value is not verified.
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Xml;

using Microsoft.Web.Services.Security;

namespace Microsoft.Web.Services
{
	/// <summary>
	/// What a SOAP message carries beside its body.
	/// </summary>
	public class SoapContext
	{
		private Security.Security security = new Security.Security();

		public Security.Security Security
		{
			get { return security; }
		}

		/// <summary>
		/// The signatures of the envelope's WS-Security header, each with the username token it
		/// refers to.
		/// </summary>
		internal static SoapContext Read(Stream envelope)
		{
			SoapContext context = new SoapContext();
			XmlDocument doc = new XmlDocument();
			doc.Load(envelope);
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("wsse", "http://schemas.xmlsoap.org/ws/2002/07/secext");
			ns.AddNamespace("wsu", "http://schemas.xmlsoap.org/ws/2002/07/utility");
			ns.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
			Hashtable tokens = new Hashtable();
			foreach (XmlElement token in doc.SelectNodes("//wsse:Security/wsse:UsernameToken", ns))
				tokens["#" + token.GetAttribute("Id", "http://schemas.xmlsoap.org/ws/2002/07/utility")] = new UsernameToken(token.SelectSingleNode("wsse:Username", ns).InnerText);
			foreach (XmlElement signature in doc.SelectNodes("//wsse:Security/ds:Signature", ns))
			{
				XmlElement reference = (XmlElement)signature.SelectSingleNode("ds:KeyInfo/wsse:SecurityTokenReference/wsse:Reference", ns);
				string tokenUri = reference == null ? string.Empty : reference.GetAttribute("URI");
				SignatureOptions options = signature.SelectSingleNode("ds:SignedInfo/ds:Reference[@URI='" + tokenUri + "']", ns) == null ? SignatureOptions.IncludeNone : SignatureOptions.IncludeToken;
				context.Security.Elements.Add(new Signature(tokens[tokenUri], options));
			}
			return context;
		}
	}

	/// <summary>
	/// The context of the SOAP request being served, read once a request.
	/// </summary>
	public sealed class HttpSoapContext
	{
		private HttpSoapContext()
		{
		}

		public static SoapContext RequestContext
		{
			get
			{
				HttpContext http = HttpContext.Current;
				if (http == null)
					return null;
				SoapContext context = (SoapContext)http.Items[typeof(SoapContext)];
				if (context == null)
				{
					http.Request.InputStream.Position = 0;
					context = SoapContext.Read(http.Request.InputStream);
					http.Items[typeof(SoapContext)] = context;
				}
				return context;
			}
		}
	}
}

namespace Microsoft.Web.Services.Security
{
	/// <summary>
	/// One element of a WS-Security header.
	/// </summary>
	public interface ISecurityElement
	{
	}

	/// <summary>
	/// The WS-Security header: its elements in order.
	/// </summary>
	public class Security
	{
		private ArrayList elements = new ArrayList();

		public ArrayList Elements
		{
			get { return elements; }
		}
	}

	[Flags]
	public enum SignatureOptions
	{
		IncludeNone = 0,
		IncludeToken = 1
	}

	/// <summary>
	/// A token naming the user who signs.
	/// </summary>
	public class UsernameToken
	{
		private string username;

		public UsernameToken(string username)
		{
			this.username = username;
		}

		public string Username
		{
			get { return username; }
		}
	}

	/// <summary>
	/// A signature over the message made with a security token.
	/// </summary>
	public class Signature : ISecurityElement
	{
		private object securityToken;
		private SignatureOptions signatureOptions;

		public Signature(object securityToken, SignatureOptions signatureOptions)
		{
			this.securityToken = securityToken;
			this.signatureOptions = signatureOptions;
		}

		public object SecurityToken
		{
			get { return securityToken; }
		}

		public SignatureOptions SignatureOptions
		{
			get { return signatureOptions; }
		}
	}
}
