using System;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;
using Talrevan.Business.Authentication;
using Talrevan.Business.Security;

namespace Talrevan.Business.ServiceInterfaces
{
	/// <summary>
	/// 认证服务: the authentication web service called as the signed-in caller.
	/// </summary>
	public sealed class Authentication
	{
		private Authentication()
		{
		}

		/// <summary>
		/// The address of a service beside the authentication service, e.g.
		/// http://localhost:9009/CompanyWebService.asmx.
		/// </summary>
		internal static string ServiceUrl(string asmx)
		{
			return new Uri(new Uri(new AuthenticationWebService().Url), asmx).ToString();
		}

		/// <summary>
		/// The company harvested from the url, if the server holds one.
		/// </summary>
		public static CompanyData GetCompanyByUrl(string url)
		{
			return ((AuthenticationWebService)ServiceFactory.Create(typeof(IAuthenticationService))).GetCompanyByUrl(url);
		}
	}
}
