/*
 * Lets web methods marked with WebServiceSecurityExtensionAttribute take the caller's identity
 * from a WSE-signed request. After the request is deserialized, the extension looks for signatures
 * that include a UsernameToken. For each one it builds a principal for that user name and sets it
 * as the thread's current principal; the other hooks pass through unchanged.
 */
using System;
using System.Web.Services.Protocols;
using System.IO;
using System.Security.Principal;
using System.Threading;

using Microsoft.Web.Services;
using Microsoft.Web.Services.Security;

namespace Talrevan.Business.Security
{
	/// <summary>
	/// Provide authentication in the SOAP Processing Model
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class WebServiceSecurityExtensionAttribute : SoapExtensionAttribute 
	{
		public override Type ExtensionType 
		{
			get { return typeof(WebServiceSecurityExtension); }
		}

		public override int Priority 
		{
			// Sets the ordering among SOAP extensions and defaults to zero.
			get { return priority; }
			set { priority = value; }
		}

		private int priority = 0;
	}

	/// <summary>
	/// Provide authentication in the SOAP Processing Model
	/// </summary>
	public class WebServiceSecurityExtension : SoapExtension 
	{
		public override Stream ChainStream(Stream stream)
		{
			return base.ChainStream (stream);
		}

		public override object GetInitializer(Type serviceType)
		{
			return null;
		}

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		public override void Initialize(object initializer)
		{
		}

		public override void ProcessMessage(SoapMessage message)
		{
			// Every stage other than AfterDeserialize returns at once.
			if (message.Stage != SoapMessageStage.AfterDeserialize)
				return;
                
			SoapContext soapContext = HttpSoapContext.RequestContext;

			if(soapContext!=null)
			{
				foreach(ISecurityElement securityElement in soapContext.Security.Elements)
				{
					if(securityElement is Signature)
					{
						Signature signature = securityElement as Signature;
                        
						if((signature.SignatureOptions &  SignatureOptions.IncludeToken) != 0 && signature.SecurityToken is UsernameToken)
						{
							UsernameToken usernameToken = signature.SecurityToken as UsernameToken;

							// The organization code is an empty string, so for user1 the cache key
							// becomes user1__Principal. If several signatures qualify, the
							// principal from the last one remains set.
							IPrincipal principal
								= AuthenticationServices.CreatePrincipalByName(usernameToken.Username, "");
							
							Thread.CurrentPrincipal = principal;
						}
					}
				}
			}


		}
	}
}
