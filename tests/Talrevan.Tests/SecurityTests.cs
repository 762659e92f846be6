/*
 * Checks authentication on the business server. A ChangePassword SOAP call signed over a
 * WS-Security UsernameToken, with no AuthenticationHeader, is served as that user.
 * AuthenticationServices caches a principal for the ticket expiration time. The second test
 * registers a counting IAuthenticationService and builds an HttpContext by hand, and it restores
 * both in finally because the factory and the context are process-wide.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Web;
using Xunit;

using Talrevan.Business.Application.Services;
using Talrevan.Business.Configuration.Entities;
using Talrevan.Business.Security;
using Talrevan.Security;

namespace Talrevan.Tests
{
	[Collection("BusinessServer")]
	public class SecurityTests
	{
		private BusinessServerFixture server;

		public SecurityTests(BusinessServerFixture server)
		{
			this.server = server;
			server.Use();
		}

		/// <summary>
		/// Sends ChangePassword with a WS-Security signature over a UsernameToken of the user and
		/// no AuthenticationHeader.
		/// </summary>
		private void SignedChangePassword(string userName, string password)
		{
			// The Reference URIs point at the token's wsu:Id, '#token-1'. The user name and the
			// new password are written straight into the XML.
			string envelope = "<?xml version='1.0' encoding='utf-8'?><soap:Envelope xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/'"
				+ " xmlns:wsse='http://schemas.xmlsoap.org/ws/2002/07/secext' xmlns:wsu='http://schemas.xmlsoap.org/ws/2002/07/utility' xmlns:ds='http://www.w3.org/2000/09/xmldsig#'>"
				+ "<soap:Header><wsse:Security><wsse:UsernameToken wsu:Id='token-1'><wsse:Username>" + userName + "</wsse:Username></wsse:UsernameToken>"
				+ "<ds:Signature><ds:SignedInfo><ds:Reference URI='#token-1'/></ds:SignedInfo><ds:SignatureValue>c2lnbmVk</ds:SignatureValue>"
				+ "<ds:KeyInfo><wsse:SecurityTokenReference><wsse:Reference URI='#token-1'/></wsse:SecurityTokenReference></ds:KeyInfo></ds:Signature>"
				+ "</wsse:Security></soap:Header><soap:Body><password xmlns='http://Talrevan/Business/WebServices/AuthenticationWebService/'>" + password + "</password></soap:Body></soap:Envelope>";
			WebClient client = new WebClient();
			client.Headers["Content-Type"] = "text/xml; charset=utf-8";
			client.Headers["SOAPAction"] = "\"http://Talrevan/Business/WebServices/AuthenticationWebService/ChangePassword\"";
			// SOAP 1.1 routes the call by the quoted SOAPAction header. A body containing ">true<"
			// means the change was accepted.
			Assert.Contains(">true<", client.UploadString(server.Url("AuthenticationWebService.asmx"), envelope));
		}

		[Fact]
		public void ASignedRequestIsServedAsItsUser()
		{
			// The password changes to "signed", and the new password logs in as demo. finally puts
			// the password back to "demo" even if the check fails.
			SignedChangePassword("demo", "signed");
			try
			{
				IPrincipal principal = AuthenticationServices.CreatePrincipal(new CallerCredentials("demo", "signed", ""));
				Assert.Equal("demo", principal.Identity.Name);
			}
			finally
			{
				SignedChangePassword("demo", "demo");
			}
		}

		class CountingAuthenticationService : IAuthenticationService
		{
			public int Calls;

			/// <summary>
			/// Accepts only the password "secret". Any other password throws, whatever the user.
			/// </summary>
			public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
			{
				if(password != "secret")
					throw new System.Security.SecurityException("Wrong password");
				return GetAuthenticationDataByName(userName, organizationCode);
			}

			public AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode)
			{
				Calls++;
				AuthenticationData data = new AuthenticationData();
				// The fourth value is read back as FullName: the organization code followed by the
				// call count, for example "two" + 4 = "two4".
				data.Users.Rows.Add(Guid.NewGuid(), userName, "", organizationCode + Calls, "", "", "", "");
				data.Roles.Rows.Add(new object[] { "Member" });
				return data;
			}
		}

		[Fact]
		public void ASecondRequestWithinTheTicketTimeTakesTheCachedPrincipal()
		{
			CountingAuthenticationService service = new CountingAuthenticationService();
			ServiceFactory.Register(typeof(IAuthenticationService), service);
			// An ASP.NET request of an application in this folder, as the business server serves.
			AppDomain.CurrentDomain.SetData(".appPath", Path.GetDirectoryName(typeof(SecurityTests).Assembly.Location) + "/");
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			// A request context is current for the calls below.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
			AppSettings.Set("TicketExpirationTime", "600");
			try
			{
				string userName = "cached" + Guid.NewGuid().ToString("N");
				IPrincipal first = AuthenticationServices.CreatePrincipalByName(userName, "");
				IPrincipal second = AuthenticationServices.CreatePrincipalByName(userName, "");
				Assert.Same(first, second);
				// Two lookups of the same name within the ticket time return the same principal,
				// after one service call.
				Assert.Equal(1, service.Calls);
				Assert.True(second.IsInRole("Member"));

				AppSettings.Set("TicketExpirationTime", "0");
				string uncached = "uncached" + Guid.NewGuid().ToString("N");
				AuthenticationServices.CreatePrincipalByName(uncached, "");
				AuthenticationServices.CreatePrincipalByName(uncached, "");
				// With expiration 0, nothing is cached, so both calls reach the service: calls 2
				// and 3.
				Assert.Equal(3, service.Calls);

				// Same user name in two organizations, and a wrong password after a right one.
				AppSettings.Set("TicketExpirationTime", "600");
				// The same name with organization "two" is cached separately. It makes the fourth
				// call, so FullName is "two4".
				Assert.Equal("two4", ((UserIdentity)AuthenticationServices.CreatePrincipalByName(userName, "two").Identity).FullName);
				AuthenticationServices.CreatePrincipal(new CallerCredentials(userName, "secret", ""));
				// A wrong password still throws after a right one for a cached user.
				Assert.Throws<System.Security.SecurityException>(() => AuthenticationServices.CreatePrincipal(new CallerCredentials(userName, "wrong", "")));
			}
			finally
			{
				// The context, application paths and service registration are cleared so that
				// later tests do not inherit them.
				HttpContext.Current = null;
				AppDomain.CurrentDomain.SetData(".appPath", null);
				AppDomain.CurrentDomain.SetData(".appVPath", null);
				ServiceFactory.Register(typeof(IAuthenticationService), null);
			}
		}
	}
}
