using System;
using System.Security.Principal;
using System.Web.Services.Protocols;
using Xunit;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Security;

namespace Talrevan.Tests
{
	[Collection("BusinessServer")]
	public class BusinessServerTests
	{
		private BusinessServerFixture server;

		public BusinessServerTests(BusinessServerFixture server)
		{
			this.server = server;
			server.Use();
		}

		private static string Refusal(string name, string password)
		{
			SoapException e = Assert.Throws<SoapException>(() => AuthenticationServices.CreatePrincipal(new CallerCredentials(name, password, "")));
			return e.Message;
		}

		[Fact]
		public void SignInGivesTheServersUserAndRefusesWithTheReason()
		{
			Assert.Contains("InvalidPasswordException", Refusal("demo", "wrong"));
			Assert.Contains("UserNotFoundException", Refusal("nobody", "demo"));

			IPrincipal principal = AuthenticationServices.CreatePrincipal(new CallerCredentials("demo", "demo", ""));
			Assert.Equal("演示用户", ((UserIdentity)principal.Identity).FullName);
			Assert.Equal("SMS0001", ((UserIdentity)principal.Identity).SMSServiceId);
			Assert.True(principal.IsInRole("Member"));
		}

		private static CompanyData NewCompany(string name, string province, string city, string industry, string url, DateTime created)
		{
			CompanyData data = new CompanyData();
			data.Companys.Rows.Add(new object[] { Guid.NewGuid(), name, "地址 " + name, "", city, province, "", "", "", "", "", "", "", industry, "", url, "GET", "", "filters", created });
			return data;
		}

		[Fact]
		public void CompaniesMergePageFilterUpdateAndDelete()
		{
			Talrevan.Business.Company.CompanyWebService service = new Talrevan.Business.Company.CompanyWebService();
			service.Url = server.Url("CompanyWebService.asmx");
			Assert.Equal(1, service.Merge(NewCompany("深圳甲电子", "广东", "深圳", "电子", "http://a/1", new DateTime(2006, 3, 1))));
			Assert.Equal(1, service.Merge(NewCompany("广州乙包装", "广东", "广州", "包装", "http://a/2", new DateTime(2006, 3, 2, 15, 0, 0))));
			Assert.Equal(1, service.Merge(NewCompany("南京丙纺织", "江苏", "南京", "纺织", "http://a/3", new DateTime(2006, 3, 5))));
			// Known by its Url: not added again.
			Assert.Equal(0, service.Merge(NewCompany("深圳甲电子有限公司", "广东", "深圳", "电子", "http://a/1", DateTime.Now)));
			Assert.True(Company.CheckUrl("http://a/2"));
			Assert.False(Company.CheckUrl("http://a/9"));
			Assert.Equal("广州乙包装", Authentication.GetCompanyByUrl("http://a/2").Companys[0].FullName);

			int total;
			CompanyData page = Company.GetCompanys("", "", "", "", "", "", "filters", 2, 1, out total);
			Assert.Equal(3, total);
			Assert.Equal("深圳甲电子", page.Companys[0].FullName);
			Assert.Equal(1, page.Companys.Count);
			Assert.Equal(2, Company.GetCompanys("", "", "", "", "广东", "", "filters", 2, 0, out total).Companys.Count);
			Assert.Equal("南京丙纺织", Company.GetAllCompany("纺织", "", "", "", "", "", "filters").Companys[0].FullName);
			Assert.Equal("广州乙包装", Company.GetAllCompany("", "", "", "", "", "广州", "filters").Companys[0].FullName);
			Assert.Equal("深圳甲电子", Company.GetAllCompany("", "", "", "电子", "", "", "filters").Companys[0].FullName);
			Assert.Equal(2, Company.GetAllCompany("", "2006-03-02", "2006-03-05", "", "", "", "filters").Companys.Count);
			Assert.Equal(2, Company.GetAllCompany("", "", "2006-03-02", "", "", "", "filters").Companys.Count);

			CompanyData company = Company.GetCompanyById(page.Companys[0].CompanyId);
			company.Companys[0].Phone = "0755-88886666";
			Company.Update(company);
			Assert.Equal("0755-88886666", Company.GetCompanyById(page.Companys[0].CompanyId).Companys[0].Phone);

			Company.DeleteCompanyById(page.Companys[0].CompanyId);
			Assert.Equal(0, Company.GetCompanyById(page.Companys[0].CompanyId).Companys.Count);
			Company.GetCompanys("", "", "", "", "", "", "filters", 2, 0, out total);
			Assert.Equal(2, total);
		}

		[Fact]
		public void ProvinceComesFromTheCitysLookUp()
		{
			Assert.Equal("江苏", LookUpManager.Instance.GetProvinceByCity("苏州"));
			Assert.Equal("", LookUpManager.Instance.GetProvinceByCity("巴黎"));
			Assert.Equal(5, LookUpManager.Instance.GetLookUp("Provinces").Length);
		}
	}
}
