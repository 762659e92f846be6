// Part of the business server stand-in: the communication web service. Fax, phone and SMS are
// devices: what is asked is appended to outbox.txt in the data folder.
using System;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

using Talrevan.Business.Security;
using Talrevan.Security;

namespace Talrevan.Stubs.BusinessServer
{
	[WebService(Namespace = "http://Talrevan/Business/WebServices/CommunicationWebService/")]
	public class CommunicationWebService : WebService
	{
		public AuthenticationHeader AuthenticationHeaderValue;

		/// <summary>
		/// The user a signed request names, or else the user of the header.
		/// </summary>
		private string Sender
		{
			get
			{
				if (Thread.CurrentPrincipal.Identity is UserIdentity)
					return Thread.CurrentPrincipal.Identity.Name;
				return AuthenticationHeaderValue == null ? "" : AuthenticationHeaderValue.AuthenticationName;
			}
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public void SendFax(string receiverFax, string file)
		{
			lock (Store.Sync)
				Store.Send("FAX", Sender, receiverFax, file);
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public void PhoneCall(string myPhone, string destinationPhoneNumber)
		{
			lock (Store.Sync)
				Store.Send("PHONE", Sender + " " + myPhone, destinationPhoneNumber, "");
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public void SendSMS(string mobilePhone, string message)
		{
			lock (Store.Sync)
				Store.Send("SMS", Sender, mobilePhone, message);
		}
	}
}
