using System.Web;
using System.Configuration;
using System.Threading;
using System.Security.Principal;

using Talrevan.Security;
using Talrevan.Business.Configuration.Entities;

namespace Talrevan.Business.Security
{
	/// <summary>
	/// This class provides the services to authenticate user and to create security principal.
	/// </summary>
	public sealed class AuthenticationServices
	{
		private const string AuthenticationModelKey = "AuthenticationModel";

		private AuthenticationServices()
		{

		}

		/// <summary>
		/// Get the authentication model.
		/// </summary>
		public static AuthenticationModelOptions AuthenticationModel
		{
			get
			{
				if(ConfigurationSettings.AppSettings[AuthenticationModelKey]!=null)
				{
					string model = ConfigurationSettings.AppSettings[AuthenticationModelKey];
					
					switch(model)
					{
						case "None":
							return AuthenticationModelOptions.None;
						case "Custom":
							return AuthenticationModelOptions.Custom;
						case "Windows":
							return AuthenticationModelOptions.Windows;
						case "WSE":
							return AuthenticationModelOptions.WSE;						
						default:
							throw new ConfigurationException("Unsupported Authentication model named : " + ConfigurationSettings.AppSettings[AuthenticationModelKey]);	
					}
				} // end if
				else
					return AuthenticationModelOptions.Windows;
			}
		}
		
		
		/// <summary>
		/// Create a IPrincipal typed slot with the specified credentials.
		/// </summary>
		/// <param name="name">Users's name</param>
		/// <returns>Returns the IPrincipal created from the specified credentials</returns>
		public static IPrincipal CreatePrincipalByName(string name, string organizationCode)
		{
			return AuthenticationCache.GetPrincipalByName(name, organizationCode);
		}

		/// <summary>
		/// Create a IPrincipal typed slot with the specified credentials.
		/// </summary>
		public static IPrincipal CreatePrincipal(CallerCredentials credentials)
		{
			return AuthenticationCache.GetPrincipal(credentials);
		}



		/// <summary>
		/// Reset all cached credentials (client-side)
		/// </summary>
		public static void Reset()
		{
			if(Thread.CurrentPrincipal!=null && ServiceFactory.CallerCredentials!=null)
			{
				AuthenticationCache.ClearPrincipalByName(ServiceFactory.CallerCredentials);
				ServiceFactory.CallerCredentials = null;
			}			
		}
	}
}
