using System;
using System.Data;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;
using Talrevan.Security;
using CompanyWebService = Talrevan.Business.Company.CompanyWebService;
using CompanyAuthenticationHeader = Talrevan.Business.Company.AuthenticationHeader;

namespace Talrevan.Business.ServiceInterfaces
{
	/// <summary>
	/// 企业服务: the company web service called as the signed-in caller.
	/// </summary>
	public sealed class Company
	{
		private Company()
		{
		}

		/// <summary>
		/// The proxy at the business server that the authentication service setting names, with the
		/// caller's credentials in its header.
		/// </summary>
		private static CompanyWebService CreateService()
		{
			CompanyWebService service = new CompanyWebService();
			service.Url = Authentication.ServiceUrl("CompanyWebService.asmx");
			service.AuthenticationHeaderValue = new CompanyAuthenticationHeader();
			CallerCredentials credentials = ServiceFactory.CallerCredentials;
			if (credentials != null)
			{
				service.AuthenticationHeaderValue.AuthenticationName = credentials.Name;
				service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
				service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
			}
			return service;
		}

		/// <summary>
		/// One page of the companies that the filters select; recordCounter is their total.
		/// </summary>
		public static CompanyData GetCompanys(string keyword, string startDate, string endDate, string category, string province, string city, string fromWeb, int pageSize, int currentPageIndex, out int recordCounter)
		{
			recordCounter = 0;
			return CreateService().GetCompanys(keyword, startDate, endDate, category, province, city, fromWeb, pageSize, currentPageIndex, ref recordCounter);
		}

		public static CompanyData GetAllCompany(string keyword, string startDate, string endDate, string category, string province, string city, string fromWeb)
		{
			return CreateService().GetAllCompany(keyword, startDate, endDate, category, province, city, fromWeb);
		}

		public static CompanyData GetCompanyById(Guid companyId)
		{
			return CreateService().GetCompanyById(companyId);
		}

		public static void Update(CompanyData data)
		{
			CreateService().Update(data);
		}

		public static void DeleteCompanyById(Guid companyId)
		{
			CreateService().DeleteCompanyById(companyId);
		}

		/// <summary>
		/// True when a company harvested from the url is held already.
		/// </summary>
		public static bool CheckUrl(string url)
		{
			return CreateService().CheckUrl(url);
		}

		/// <summary>
		/// Adds the harvested companies the server does not hold yet; returns how many it added.
		/// </summary>
		public static int Merge(CompanyData data)
		{
			return CreateService().Merge(data);
		}

		/// <summary>
		/// The display settings of the named table's columns.
		/// </summary>
		public static CustomizeData GetCustomize(string tableName)
		{
			return CreateService().GetCustomize(tableName);
		}

		internal static DataSet GetLookUp(string tableName)
		{
			return CreateService().GetLookUp(tableName);
		}
	}
}
