// Part of the business server stand-in: the authentication web service, with the contract of
// Talrevan.Business.Authentication.AuthenticationWebService (document/literal, bare parameters).
using System;
using System.Data;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;
using Talrevan.Business.Configuration.Entities;
using Talrevan.Business.Configuration.Exceptions;
using Talrevan.Business.Security;
using Talrevan.Security;

namespace Talrevan.Stubs.BusinessServer
{
	[WebService(Namespace = AuthenticationWebService.Namespace)]
	public class AuthenticationWebService : WebService, IAuthenticationService
	{
		public const string Namespace = "http://Talrevan/Business/WebServices/AuthenticationWebService/";

		public AuthenticationHeader AuthenticationHeaderValue;

		/// <summary>
		/// The user's row of Users.xml, or an exception saying that there is none.
		/// </summary>
		private static DataRow FindUser(string userName)
		{
			foreach (DataRow user in Store.Users.Tables["Users"].Rows)
				if ((string)user["UserName"] == userName)
					return user;
			throw new UserNotFoundException("用户不存在: " + userName);
		}

		private static void CheckPassword(DataRow user, string password)
		{
			if ((string)user["UserPassword"] != password)
				throw new InvalidPasswordException("密码错误");
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapDocumentMethod(ParameterStyle = SoapParameterStyle.Bare)]
		[SoapHeader("AuthenticationHeaderValue")]
		public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
		{
			lock (Store.Sync)
			{
				CheckPassword(FindUser(userName), password);
				return GetAuthenticationDataByName(userName, organizationCode);
			}
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapDocumentMethod(ParameterStyle = SoapParameterStyle.Bare)]
		[SoapHeader("AuthenticationHeaderValue")]
		public AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode)
		{
			lock (Store.Sync)
			{
				DataRow user = FindUser(userName);
				AuthenticationData data = new AuthenticationData();
				DataRow row = data.Users.NewRow();
				foreach (DataColumn column in data.Users.Columns)
					if (user.Table.Columns.Contains(column.ColumnName))
						row[column] = column.DataType == typeof(Guid) ? (object)new Guid((string)user[column.ColumnName]) : user[column.ColumnName];
				data.Users.Rows.Add(row);
				foreach (DataRow role in Store.Users.Tables["Roles"].Rows)
					if ((string)role["UserName"] == userName)
						data.Roles.Rows.Add(new object[] { role["RoleName"] });
				data.AcceptChanges();
				return data;
			}
		}

		/// <summary>
		/// Changes the password of the user a signed request names, or else of the user the header
		/// names once the header's password is right.
		/// </summary>
		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapDocumentMethod(ParameterStyle = SoapParameterStyle.Bare)]
		[SoapHeader("AuthenticationHeaderValue")]
		public bool ChangePassword(string password)
		{
			lock (Store.Sync)
			{
				DataRow user;
				if (Thread.CurrentPrincipal.Identity is UserIdentity)
				{
					user = FindUser(Thread.CurrentPrincipal.Identity.Name);
				}
				else
				{
					user = FindUser(AuthenticationHeaderValue.AuthenticationName);
					CheckPassword(user, AuthenticationHeaderValue.AuthenticationPassword);
				}
				user["UserPassword"] = password;
				Store.SaveUsers();
				return true;
			}
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapDocumentMethod(ParameterStyle = SoapParameterStyle.Bare)]
		[SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanyByUrl(string url)
		{
			lock (Store.Sync)
			{
				return Store.Copy(Store.FindByUrl(url));
			}
		}
	}
}
