// Part of the business server stand-in: the company web service, with the contract of
// Talrevan.Business.Company.CompanyWebService (document/literal, wrapped parameters).
using System;
using System.Collections;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;

namespace Talrevan.Stubs.BusinessServer
{
	[WebService(Namespace = "http://Talrevan/Business/WebServices/CompanyWebService/")]
	public class CompanyWebService : WebService
	{
		public AuthenticationHeader AuthenticationHeaderValue;

		/// <summary>
		/// The held companies that every filter given (not empty) selects, newest first: the keyword
		/// in the name, address or description, CreateDate from StartDate to EndDate (a date alone
		/// takes its whole day), the category as either industry type, province, city and source.
		/// </summary>
		private static DataRow[] Select(string keyword, string startDate, string endDate, string category, string province, string city, string fromWeb)
		{
			ArrayList rows = new ArrayList();
			DataView view = new DataView(Store.Companys.Companys, null, "CreateDate DESC", DataViewRowState.CurrentRows);
			foreach (DataRowView item in view)
			{
				CompanyData.CompanysRow row = (CompanyData.CompanysRow)item.Row;
				if (keyword.Length > 0 && (row.FullName + row.Address + row.Description).IndexOf(keyword) < 0)
					continue;
				if (startDate.Length > 0 && (row.IsNull("CreateDate") || (DateTime)row["CreateDate"] < DateTime.Parse(startDate)))
					continue;
				if (endDate.Length > 0)
				{
					DateTime end = DateTime.Parse(endDate);
					if (end.TimeOfDay == TimeSpan.Zero)
						end = end.AddDays(1);
					if (row.IsNull("CreateDate") || (DateTime)row["CreateDate"] >= end)
						continue;
				}
				if (category.Length > 0 && row.IndustryType != category && row.IndustryType1 != category)
					continue;
				if ((province.Length > 0 && row.Province != province) || (city.Length > 0 && row.City != city) || (fromWeb.Length > 0 && row.FromWeb != fromWeb))
					continue;
				rows.Add(row);
			}
			return (DataRow[])rows.ToArray(typeof(DataRow));
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, ref int recordCounter)
		{
			lock (Store.Sync)
			{
				DataRow[] rows = Select(Keyword, StartDate, EndDate, Category, Province, City, FromWeb);
				recordCounter = rows.Length;
				ArrayList page = new ArrayList();
				for (int i = pageSize * currentPageIndex; i >= 0 && i < rows.Length && i < pageSize * (currentPageIndex + 1); i++)
					page.Add(rows[i]);
				return Store.Copy((DataRow[])page.ToArray(typeof(DataRow)));
			}
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb)
		{
			lock (Store.Sync)
			{
				return Store.Copy(Select(Keyword, StartDate, EndDate, Category, Province, City, FromWeb));
			}
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanyById(Guid companyId)
		{
			lock (Store.Sync)
			{
				DataRow row = Store.Companys.Companys.Rows.Find(companyId);
				return Store.Copy(row == null ? new DataRow[0] : new DataRow[] { row });
			}
		}

		/// <summary>
		/// Writes each company of data over the held one with its id.
		/// </summary>
		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public void Update(CompanyData data)
		{
			lock (Store.Sync)
			{
				foreach (DataRow row in data.Companys.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					DataRow held = Store.Companys.Companys.Rows.Find(row["CompanyId"]);
					if (held != null)
						held.ItemArray = row.ItemArray;
				}
				Store.SaveCompanys();
			}
		}

		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public void DeleteCompanyById(Guid companyId)
		{
			lock (Store.Sync)
			{
				DataRow held = Store.Companys.Companys.Rows.Find(companyId);
				if (held != null)
					held.Delete();
				Store.SaveCompanys();
			}
		}

		/// <summary>
		/// Adds each company whose Url is not held yet; returns how many it added.
		/// </summary>
		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public int Merge(CompanyData data)
		{
			lock (Store.Sync)
			{
				int added = 0;
				foreach (CompanyData.CompanysRow row in data.Companys.Rows)
				{
					if (Store.FindByUrl(row.Url).Length > 0 || Store.Companys.Companys.Rows.Find(row.CompanyId) != null)
						continue;
					Store.Companys.Companys.ImportRow(row);
					DataRow held = Store.Companys.Companys.Rows.Find(row.CompanyId);
					if (held.IsNull("CreateDate"))
						held["CreateDate"] = DateTime.Now;
					added++;
				}
				Store.SaveCompanys();
				return added;
			}
		}

		/// <summary>
		/// True when a company harvested from the url is held.
		/// </summary>
		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public bool CheckUrl(string url)
		{
			lock (Store.Sync)
			{
				return Store.FindByUrl(url).Length > 0;
			}
		}

		/// <summary>
		/// The look-up table of that name (Provinces, Citys).
		/// </summary>
		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public DataSet GetLookUp(string tableName)
		{
			lock (Store.Sync)
			{
				DataSet data = new DataSet("LookUp");
				data.Tables.Add(Store.LookUp.Tables[tableName].Copy());
				return data;
			}
		}

		/// <summary>
		/// The display settings of the named table's columns, in order.
		/// </summary>
		[WebMethod]
		[WebServiceSecurityExtension]
		[SoapHeader("AuthenticationHeaderValue")]
		public CustomizeData GetCustomize(string tableName)
		{
			lock (Store.Sync)
			{
				CustomizeData data = new CustomizeData();
				DataTable table = Store.Customize.Tables["Customizes"].Clone();
				foreach (DataRow row in Store.Customize.Tables["Customizes"].Rows)
					if ((string)row["TableName"] == tableName)
						table.ImportRow(row);
				data.Tables.Add(table);
				return data;
			}
		}
	}
}
