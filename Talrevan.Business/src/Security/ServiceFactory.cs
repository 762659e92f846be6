using System;
using System.Collections;

using Talrevan.Business.Application.Services;
using Talrevan.Business.Authentication;
using Talrevan.Security;

namespace Talrevan.Business.Security
{
	/// <summary>
	/// Hands out the business services for the signed-in caller.
	/// </summary>
	public sealed class ServiceFactory
	{
		private static CallerCredentials callerCredentials = null;
		private static Hashtable services = new Hashtable();

		private ServiceFactory()
		{
		}

		/// <summary>
		/// The credentials every service call carries in its AuthenticationHeader.
		/// </summary>
		public static CallerCredentials CallerCredentials
		{
			get { return callerCredentials; }
			set { callerCredentials = value; }
		}

		/// <summary>
		/// Hands in the service a host implements itself, e.g. the business server its own
		/// authentication; Create gives it out instead of a proxy.
		/// </summary>
		public static void Register(Type serviceType, object service)
		{
			services[serviceType] = service;
		}

		/// <summary>
		/// The service implementing the given interface.
		/// </summary>
		public static object Create(Type serviceType)
		{
			if (services[serviceType] != null)
			{
				return services[serviceType];
			}
			if (serviceType == typeof(IAuthenticationService))
			{
				AuthenticationWebService service = new AuthenticationWebService();
				service.AuthenticationHeaderValue = new Talrevan.Business.Authentication.AuthenticationHeader();
				if (callerCredentials != null)
				{
					service.AuthenticationHeaderValue.AuthenticationName = callerCredentials.Name;
					service.AuthenticationHeaderValue.AuthenticationPassword = callerCredentials.Password;
					service.AuthenticationHeaderValue.AuthenticationOrganizationCode = callerCredentials.OrganizationCode;
				}
				return service;
			}
			throw new ArgumentException("No service for " + serviceType);
		}
	}
}
