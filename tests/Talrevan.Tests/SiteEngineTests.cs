/*
 * Runs each site engine against pages served through SiteProxy and checks the companies it
 * harvests. Each test builds a host, and Load takes its engine, loads the definition by Guid and
 * fixes the chosen query parameters. SiteProxy.Harvest then starts the engine and turns each
 * DataChanged row into a column-to-text Hashtable until Finished fires. The BusinessServer
 * collection shares one server fixture across these tests, and each test instance owns its own
 * proxy, which Dispose stops.
 */
using System;
using System.Collections;
using Xunit;

using Talrevan.SearchEngine.Core;

namespace Talrevan.Tests
{
	/// <summary>
	/// Each site engine on its shipped definition, over pages made for the test.
	/// </summary>
	[Collection("BusinessServer")]
	public class SiteEngineTests : IDisposable
	{
		/// <summary>
		/// The field initializer runs before the constructor body, so the sites and the proxy
		/// settings are in place before server.Use and before any engine loads. xUnit builds a new
		/// instance for each test, so each test gets its own listener.
		/// </summary>
		private SiteProxy proxy = new SiteProxy();

		public SiteEngineTests(BusinessServerFixture server)
		{
			server.Use();
		}

		public void Dispose()
		{
			// Stops the sites and turns IsProxy off, so later tests do not reach a stopped proxy.
			proxy.Dispose();
		}

		/// <summary>
		/// The host's engine on its definition, with the named parameters fixed to the options of
		/// those texts, as the search view fixes them.
		/// </summary>
		private static AbstractSearchEngine Load(AbstractSearchEngineHost host, string id, params string[] fixes)
		{
			AbstractSearchEngine engine = host.SearchEngine;
			engine.Load(new Guid(id));
			// Fixes come as name, text pairs. The arguments "province", "广东", "industrytype",
			// "电子技术" give two passes, at i = 0 and i = 2. A text that matches no option leaves
			// that parameter unfixed.
			for (int i = 0; i < fixes.Length; i += 2)
				foreach (Talrevan.SearchEngine.Core.Components.Option option in engine.TargetWeb.CurrentQueryCondition.Parameters[fixes[i]].Options)
					if (option.Text == fixes[i + 1])
						engine.TargetWeb.CurrentQueryCondition.Parameters[fixes[i]].SetFixed(option.Text, option.Value);
			return engine;
		}

		[Fact]
		public void _51JobTakesProvinceCityAndIndustryFromTheSelectedOptions()
		{
			// Only the two fixed parameters shape the query. Three companies are expected from the
			// served pages.
			ArrayList companys = SiteProxy.Harvest(Load(new Talrevan.SearchEngine._51Job.SearchEngineHost(), "bfd09818-3b2b-4e6f-a2d6-04e80d67f64b", "province", "广东", "industrytype", "电子技术"));
			Assert.Equal(3, companys.Count);
			// The address names 东莞, the query 深圳: the query wins.
			Hashtable company = SiteProxy.Company(companys, "东莞市宏达电子厂");
			Assert.Equal("广东", company["Province"]);
			Assert.Equal("深圳", company["City"]);
			Assert.Equal("电子技术", company["IndustryType"]);
			Assert.Equal("0769-85121234", company["Phone"]);
			Assert.Equal("前程无忧", company["FromWeb"]);
		}

		[Fact]
		public void ChinaHRCarriesTheUrlKeyAndReadsTheCompanyScript()
		{
			ArrayList companys = SiteProxy.Harvest(Load(new Talrevan.SearchEngine.ChinaHR.SearchEngineHost(), "b428faf8-872b-4f2f-a3c9-55dcc95c91d2", "city", "深圳"));
			// The key of the first page, sz06, sent as %73%7A%30%36, which the request line unescapes.
			Assert.Equal(1, proxy.Requests("GET http://searchjob.chinahr.com/SearchResult.aspx?urlKey=sz06&page=2"));
			Assert.Equal(2, companys.Count);
			Hashtable company = SiteProxy.Company(companys, "深圳市远景网络有限公司");
			Assert.Equal("郑小姐", company["Person"]);
			Assert.Equal("0755-83661234", company["Phone"]);
			Assert.Equal("广东", company["Province"]);
		}

		[Fact]
		public void EcteemaWritesThePersonWithoutBlanksAndTheIndustryFromL()
		{
			ArrayList companys = SiteProxy.Harvest(Load(new Talrevan.SearchEngine.Ecteema.SearchEngineHost(), "34f9b47f-266b-4fa2-8faa-9e8ae43c55b2", "L", "电子电工"));
			Assert.Equal(3, companys.Count);
			Assert.Equal("陈小明", SiteProxy.Company(companys, "佛山市顺德电器有限公司")["Person"]);
			Hashtable company = SiteProxy.Company(companys, "宁波市甬江电工器材厂");
			Assert.Equal("林国强", company["Person"]);
			Assert.Equal("电子电工", company["IndustryType"]);
			Assert.Equal("浙江", company["Province"]);
		}

		[Fact]
		public void GlobalSourcesGuessesTheNextPageAndFindsEmailsInThePerson()
		{
			ArrayList companys = SiteProxy.Harvest(Load(new Talrevan.SearchEngine.GlobalSources.SearchEngineHost(), "161c2482-f18d-4519-813b-4d013ff99a10", "FirstClass", "电子产品"));
			// Requests counts every request that starts with this text. The test expects exactly
			// one request for the guessed page.
			Assert.Equal(1, proxy.Requests("GET http://www.globalsources.com/gsol/I/Electronic-Components/20.htm"));
			Assert.Equal(3, companys.Count);
			Hashtable company = SiteProxy.Company(companys, "Hangzhou Micro Devices Co., Ltd.");
			// Several addresses found for one company are joined with ';' in EmailAddress.
			Assert.Equal("zhangtao@microdev.com;sales@microdev.com", company["EmailAddress"]);
			Assert.Equal("电子产品", company["IndustryType"]);
			// IndustryType carries the fixed FirstClass text, while IndustryType1 holds a
			// different value.
			Assert.Equal("电子元件", company["IndustryType1"]);
			Assert.Equal("wangwei@bright-comp.com", SiteProxy.Company(companys, "Shenzhen Bright Components Co., Ltd.")["EmailAddress"]);
		}

		[Fact]
		public void PackReadsAFreeMembersPageAndTakesProvinceAndCityFromTheQuery()
		{
			// Only Province is fixed, yet both checked companies are expected to carry a City as
			// well.
			ArrayList companys = SiteProxy.Harvest(Load(new Talrevan.SearchEngine.Pack.SearchEngineHost(), "296b9ad8-326e-4b66-ad7c-9c11d67fcf42", "Province", "广东"));
			Assert.Equal(3, companys.Count);
			Hashtable company = SiteProxy.Company(companys, "深圳市恒通纸品厂");
			Assert.Equal("罗先生", company["Person"]);
			Assert.Equal("0755-27651234", company["Phone"]);
			Assert.Equal("深圳", company["City"]);
			Assert.Equal("广东", SiteProxy.Company(companys, "深圳市美印包装制品有限公司")["Province"]);
			Assert.Equal("深圳", SiteProxy.Company(companys, "深圳市美印包装制品有限公司")["City"]);
		}
	}
}
