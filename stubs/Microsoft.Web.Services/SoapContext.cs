// Stand-in for the Web Services Enhancements (WSE) members that Talrevan's
// WebServiceSecurityExtension calls: the security elements of a SOAP request.
using System;
using System.Collections;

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
	}

	/// <summary>
	/// The context of the SOAP request being served on this thread, if any.
	/// </summary>
	public sealed class HttpSoapContext
	{
		[ThreadStatic]
		private static SoapContext requestContext;

		private HttpSoapContext()
		{
		}

		public static SoapContext RequestContext
		{
			get { return requestContext; }
			set { requestContext = value; }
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
