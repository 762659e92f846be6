// Part of the business server stand-in: the communication web service. Fax, phone and SMS are
// devices: what is asked is appended to outbox.txt in the data folder.
using System;
using System.Web.Services;
using System.Web.Services.Protocols;

using Talrevan.Business.Security;

namespace Talrevan.Stubs.BusinessServer
{
	[WebService(Namespace = "http://Talrevan/Business/WebServices/CommunicationWebService/")]
	public class CommunicationWebService : WebService
	{
		public AuthenticationHeader AuthenticationHeaderValue;

		private string Sender
		{
			get { return AuthenticationHeaderValue == null ? "" : AuthenticationHeaderValue.AuthenticationName; }
		}

		[WebMethod]
		[SoapHeader("AuthenticationHeaderValue")]
		public void SendFax(string receiverFax, string file)
		{
			lock (Store.Sync)
				Store.Send("FAX", Sender, receiverFax, file);
		}

		[WebMethod]
		[SoapHeader("AuthenticationHeaderValue")]
		public void PhoneCall(string myPhone, string destinationPhoneNumber)
		{
			lock (Store.Sync)
				Store.Send("PHONE", Sender + " " + myPhone, destinationPhoneNumber, "");
		}

		[WebMethod]
		[SoapHeader("AuthenticationHeaderValue")]
		public void SendSMS(string mobilePhone, string message)
		{
			lock (Store.Sync)
				Store.Send("SMS", Sender, mobilePhone, message);
		}
	}
}
