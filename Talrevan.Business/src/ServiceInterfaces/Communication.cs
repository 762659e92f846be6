/*
 * Sends SMS and places phone calls through a fresh proxy for each call, so each call carries the
 * credentials ServiceFactory holds at that moment.
 */
using System;

using Talrevan.Business.Security;
using Talrevan.Security;
using CommunicationWebService = Talrevan.Business.Communication.CommunicationWebService;
using CommunicationAuthenticationHeader = Talrevan.Business.Communication.AuthenticationHeader;

namespace Talrevan.Business.ServiceInterfaces
{
	/// <summary>
	/// 通讯服务: SMS and phone calls through the communication web service, as the signed-in
	/// caller.
	/// </summary>
	public sealed class Communication
	{
		private Communication()
		{
		}

		private static CommunicationWebService CreateService()
		{
			CommunicationWebService service = new CommunicationWebService();
			// Resolves the file name against the authentication service's address, replacing its
			// last path segment and keeping scheme, host and port.
			service.Url = Authentication.ServiceUrl("CommunicationWebService.asmx");
			service.AuthenticationHeaderValue = new CommunicationAuthenticationHeader();
			CallerCredentials credentials = ServiceFactory.CallerCredentials;
			// With no credentials set, the header goes out with its name, password and
			// organization code unset.
			if (credentials != null)
			{
				service.AuthenticationHeaderValue.AuthenticationName = credentials.Name;
				service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
				service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
			}
			return service;
		}

		public static void SendSMS(string mobilePhone, string message)
		{
			CreateService().SendSMS(mobilePhone, message);
		}

		/// <summary>
		/// Connects the caller's phone (myPhone) with the destination.
		/// </summary>
		public static void PhoneCall(string myPhone, string destinationPhoneNumber)
		{
			CreateService().PhoneCall(myPhone, destinationPhoneNumber);
		}
	}
}
