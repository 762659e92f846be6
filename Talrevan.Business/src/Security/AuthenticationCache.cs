/*
 * Builds IPrincipal objects from the authentication service's data and keeps them in the ASP.NET
 * cache of the current HttpContext. GetPrincipalByName caches under name and organization code.
 * GetPrincipal first has the service check the password and then caches under a hash of all three
 * credentials. Both go straight to the service when there is no HttpContext, and
 * ClearPrincipalByName drops both kinds of entry for one caller.
 */
using System;
using System.Configuration;
using System.Security.Principal;
using System.Collections;
using System.Web;

using Talrevan.Business.Application.Services;
using Talrevan.Security;
using Talrevan.Business.Configuration.Entities;

namespace Talrevan.Business.Security
{
	internal sealed class AuthenticationCache
	{
		/// <summary>
		/// Default cache lifetime in seconds, used when the TicketExpirationTime setting is absent.
		/// </summary>
		private const int TicketExpirationTime = 0;

		private AuthenticationCache()
		{

		}

		/// <summary>
		/// A new service object is requested from ServiceFactory on every access, and the as-cast
		/// yields null if the factory returns another type.
		/// </summary>
		private static IAuthenticationService AuthenticationService
		{
			get { return ServiceFactory.Create(typeof(IAuthenticationService)) as IAuthenticationService; }
		}



		private static int  CacheExpirationTime
		{
			get
			{
				// A value of 300 gives entries that expire 300 seconds after insertion; a
				// non-numeric value makes Convert.ToInt32 throw.
				if(ConfigurationSettings.AppSettings["TicketExpirationTime"]!=null)
					return Convert.ToInt32(ConfigurationSettings.AppSettings["TicketExpirationTime"]);
				else
					return TicketExpirationTime;
			}
		}

		private static IPrincipal CreatePrincipal(AuthenticationData data)
		{
			// The identity fields come from the first user row only, so the data must contain at
			// least one user.
			UserIdentity identity 
				= new UserIdentity(data.Users[0].UserId, data.Users[0].UserName, data.Users[0].UserPassword, data.Users[0].FullName,data.Users[0].MemberId, data.Users[0].PhoneCallServiceId, data.Users[0].SMSServiceId,data.Users[0].FaxServiceId);
 
			ArrayList arrRoles = new ArrayList();
			for(int i = 0; i < data.Roles.Count; i++)				
				arrRoles.Add(data.Roles[i].RoleName);

			IPrincipal principal 
				= new GenericPrincipal(identity, (arrRoles.ToArray(typeof(string)) as string[]));
			
			return principal;
		}

		public static IPrincipal GetPrincipalByName( string userName, string organizationCode)
		{
			// For user1 in org1 the key is user1_org1_Principal, which is the same key
			// ClearPrincipalByName builds.
			string cacheUserKey = userName + "_" + organizationCode + "_Principal";
			
			HttpContext context = HttpContext.Current;
			IPrincipal principal;

			if(context!=null)
			{
				principal = context.Cache.Get(cacheUserKey) as IPrincipal;
				
				if(principal!=null)
					return principal;
			}

			AuthenticationData data
				= AuthenticationService.GetAuthenticationDataByName(userName, organizationCode);


			IPrincipal p = CreatePrincipal(data);
 
			// With the default lifetime of zero, nothing is stored and every call goes to the
			// service.
			if(context!=null && CacheExpirationTime >0)
			{
				context.Cache.Insert(cacheUserKey, p, null, DateTime.Now.AddSeconds(CacheExpirationTime), TimeSpan.Zero);
			}

			return p;
		}

 
		/// <summary>
		/// The cache id of a caller: a hash of name, organization code and password, so a wrong
		/// password is never served from the cache.
		/// </summary>
		private static string CredentialsCacheKey(CallerCredentials credentials)
		{
			return CryptoUtils.MD5HashString(credentials.Name + "_" + credentials.OrganizationCode + "_" + credentials.Password) + "_Principal";
		}

		public static IPrincipal GetPrincipal(CallerCredentials credentials)
		{
			string cacheUserKey = CredentialsCacheKey(credentials);

			HttpContext context = HttpContext.Current;
			IPrincipal principal ;

			if(context!=null)
			{

				principal = context.Cache.Get(cacheUserKey) as IPrincipal;
				if(principal!=null)
					return principal;
			}

			// This call comes first and its result is ignored; the data is loaded and cached only
			// if it returns without throwing.
			AuthenticationService.AuthenticateUser(credentials.Name, credentials.Password, credentials.OrganizationCode);

			AuthenticationData data
				= AuthenticationService.GetAuthenticationDataByName(credentials.Name, credentials.OrganizationCode);


			IPrincipal p = CreatePrincipal(data);
 
			if(context!=null)
			{
				// There is no check for a positive lifetime here, so with zero the absolute expiry
				// is the moment of insertion. TimeSpan.Zero means no sliding expiry.
				context.Cache.Insert(cacheUserKey, p, null, DateTime.Now.AddSeconds(CacheExpirationTime), TimeSpan.Zero);
			}

			return p;
		}

		public static void ClearPrincipalByName(CallerCredentials credentials)
		{
			string cacheUserKey = credentials.Name + "_" + credentials.OrganizationCode + "_Principal";
			
			HttpContext context = HttpContext.Current;

			if(context!=null)
			{
				IPrincipal p = context.Cache.Get(cacheUserKey) as IPrincipal;
				
				if(p!=null)
					context.Cache.Remove(cacheUserKey);
				// The hashed-credentials entry is removed without a lookup, since Cache.Remove on
				// a missing key just returns null.
				context.Cache.Remove(CredentialsCacheKey(credentials));
			}

			 
		}


	}
}
