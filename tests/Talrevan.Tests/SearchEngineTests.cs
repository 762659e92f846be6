/*
 * Runs the search engine core against SiteProxy, which counts each request line it sees, and the
 * shared business server. Each test loads the engine for the JobSite id and records DataChanged
 * rows and the Finished page count. It then checks the requests made and the companies stored,
 * stopping and continuing a search, link loading, sub-page content and the filter properties. The
 * engine finishes off the test thread, so the tests wait on an AutoResetEvent with a 60 s limit
 * and collect rows in a synchronized list.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.Core.Services;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.Tests
{
	/// <summary>
	/// Adds nothing to AbstractSearchEngine and gives the host a concrete type to create.
	/// </summary>
	public class TestSearchEngine : AbstractSearchEngine
	{
	}

	/// <summary>
	/// A host of the core classes alone; its definitions lie beside the test assembly.
	/// </summary>
	public class TestSearchEngineHost : AbstractSearchEngineHost
	{
		public static readonly Guid JobSite = new Guid("3f2c8d1e-5b7a-4c9e-9d21-6a4e8b0c7f10");

		/// <summary>
		/// The host calls this to create the engine that its SearchEngine property returns.
		/// </summary>
		protected override AbstractSearchEngine GetSearchEngineInstance()
		{
			return new TestSearchEngine();
		}
	}

	[Collection("BusinessServer")]
	public class SearchEngineTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own proxy and request
		/// counts. Dispose closes the proxy.
		/// </summary>
		private SiteProxy proxy = new SiteProxy();
		/// <summary>
		/// Rows arrive from the engine while the test thread waits, so the list is synchronized.
		/// </summary>
		private ArrayList harvested = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// Each Set releases one WaitOne and resets, so the second wait in the stop test waits for
		/// the second Finished.
		/// </summary>
		private AutoResetEvent finished = new AutoResetEvent(false);
		private int pageCounter;

		public SearchEngineTests(BusinessServerFixture server)
		{
			server.Use();
		}

		public void Dispose()
		{
			proxy.Dispose();
		}

		private AbstractSearchEngine LoadEngine()
		{
			AbstractSearchEngine engine = new TestSearchEngineHost().SearchEngine;
			engine.Load(TestSearchEngineHost.JobSite);
			engine.DataChanged += delegate(object sender, DataChangeEventArgs e) {
				// Each harvested row is recorded as "FullName|Result".
				harvested.Add(e.Row["FullName"] + "|" + e.Result);
			};
			engine.Finished += delegate(object sender, FinishedEventArgs e) {
				pageCounter = e.PageCounter;
				finished.Set();
			};
			return engine;
		}

		[Fact]
		public void ASearchHarvestsEveryCompanyOfTheSiteOnce()
		{
			AbstractSearchEngine engine = LoadEngine();
			engine.Start();
			Assert.True(finished.WaitOne(60000), "the search did not finish");

			// The sign-in is posted once, with the form-encoded token, user and password.
			Assert.Equal(1, proxy.Requests("POST http://www.jobs.example/signin.asp token=abc&user=demo&password=se+cret"));
			// Met on both result pages of 广东, fetched once.
			Assert.Equal(1, proxy.Requests("GET http://www.jobs.example/company/1.htm"));
			// The contact sub page and the posted detail page are each fetched once. So is page 2
			// of the js results.
			Assert.Equal(1, proxy.Requests("GET http://www.jobs.example/contact/1.htm"));
			Assert.Equal(1, proxy.Requests("POST http://www.jobs.example/detail.asp cid=7"));
			Assert.Equal(1, proxy.Requests("GET http://www.jobs.example/search.asp?area=js&page=2"));
			// Six result pages are counted, six rows harvested and six companies stored under
			// 测试招聘网.
			Assert.Equal(6, pageCounter);
			Assert.Equal(6, harvested.Count);

			CompanyData companys = Company.GetAllCompany("", "", "", "", "", "", "测试招聘网");
			Assert.Equal(6, companys.Companys.Count);
			// GetCompanyByUrl finds a stored company by the page URL it was taken from. The fields
			// below come from that page.
			CompanyData.CompanysRow first = Authentication.GetCompanyByUrl("http://www.jobs.example/company/1.htm").Companys[0];
			Assert.Equal("深圳市甲乙电子有限公司", first.FullName);
			Assert.Equal("深圳市南山区科技园路1号", first.Address);
			Assert.Equal("518057", first.PostalCode);
			Assert.Equal("http://www.jiayi.com", first.Web);
			Assert.Equal("张三", first.Person);
			Assert.Equal("0755-86001234", first.Phone);
			Assert.Equal("", first.MobilePhone);
			Assert.Equal("sales@jiayi.com;hr@jiayi.com", first.EmailAddress);
			Assert.Equal("深圳", first.City);
			Assert.Equal("广东", first.Province);
			CompanyData.CompanysRow second = Authentication.GetCompanyByUrl("http://www.jobs.example/company/2.htm").Companys[0];
			Assert.Equal("广州市天河区天河路2号", second.Address);
			Assert.Equal("510620", second.PostalCode);
			Assert.Equal("www.bingding.com.cn", second.Web);
			Assert.Equal("13912345678", second.MobilePhone);
			// The company reached by POST is found by URL alone. It keeps its method and post
			// data.
			CompanyData.CompanysRow posted = Authentication.GetCompanyByUrl("http://www.jobs.example/detail.asp").Companys[0];
			Assert.Equal("南京庚辛纺织品有限公司", posted.FullName);
			Assert.Equal("POST", posted.Method);
			Assert.Equal("cid=7", posted.PostData);
			Assert.Equal("江苏", posted.Province);
		}
	
		[Fact]
		public void AStoppedSearchContinuesAtItsQueryWithoutFetchingAgain()
		{
			AbstractSearchEngine engine = LoadEngine();
			// With this set to 1, the test expects exactly one company harvested before the stop
			// takes effect.
			engine.TargetWeb.PerfectThreads = 1;
			ArrayList queries = ArrayList.Synchronized(new ArrayList());
			engine.QueryHelper.Querying += delegate(object sender, QueryEventArgs e) { queries.Add(e.QueryString); };
			// This handler is added after the one in LoadEngine and runs after it, so harvested
			// already holds the new row. It stops only in the first run, while IsContinue is
			// false.
			engine.DataChanged += delegate(object sender, DataChangeEventArgs e) {
				if (harvested.Count == 1 && !engine.IsContinue)
					engine.Stop();
			};
			engine.Start();
			Assert.True(finished.WaitOne(60000), "the search did not stop");
			// The first company is 广东's, whose other companies are still waiting.
			Assert.Equal(1, harvested.Count);

			// Clearing the list makes queries[0] the first query of the continued run, which
			// resumes at area=gd.
			queries.Clear();
			engine.IsContinue = true;
			engine.Start();
			Assert.True(finished.WaitOne(60000), "the continued search did not finish");
			Assert.Equal("area=gd", queries[0]);
			Assert.Equal(6, harvested.Count);
			ArrayList names = new ArrayList();
			foreach (string company in harvested)
				if (!names.Contains(company.Split('|')[0]))
					names.Add(company.Split('|')[0]);
			// Six distinct names show that no company was harvested twice across the two runs.
			Assert.Equal(6, names.Count);
			Assert.Equal(1, proxy.Requests("POST http://www.jobs.example/signin.asp"));
		}

		/// <summary>
		/// Exposes the protected PrepareContent. It takes the group by ref, so the method may
		/// replace it.
		/// </summary>
		class ContentHelper : TargetPageHelper
		{
			public string Content(TargetUrlGroup group)
			{
				return PrepareContent(ref group);
			}
		}

		[Fact]
		public void ALinkKeepsItsOwnUrlsAndAGroupTakesEachSubLinkOnce()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml("<link pageId='company'><expression>a</expression><urls><url>outer</url>"
				+ "<link pageId='company'><expression>b</expression><urls><url>inner</url><postData>p=1</postData></urls></link></urls></link>");
			Link link = new Link();
			link.Load(document.DocumentElement);
			// The outer link keeps one url, "outer", with empty post data. The nested link becomes
			// that url's SubLink and adds no second url.
			Assert.Equal(1, link.LinkUrls.Count);
			Assert.Equal("", link.LinkUrls[0].PostData);
			Assert.Equal("inner", link.LinkUrls[0].SubLink.LinkUrls[0].Path);

			// The first page has the contact sub page, the second none.
			ContentHelper helper = new ContentHelper();
			helper.SearchEngine = LoadEngine();
			TargetUrlGroup group = new TargetUrlGroup();
			group.PageId = "company";
			foreach (string path in new string[] { "company/1.htm", "company/5.htm" })
			{
				TargetUrl url = new TargetUrl();
				url.Path = "http://www.jobs.example/" + path;
				group.TargetUrls.Add(url);
			}
			// Only the first url gets the sub link of the loaded site's first result link.
			group.TargetUrls[0].SubLink = helper.SearchEngine.TargetWeb.CurrentQueryResult.Links[0].LinkUrls[0].SubLink;
			// Splitting on 传真 and subtracting one counts its occurrences. One occurrence means the
			// contact sub page was added once for the group.
			Assert.Equal(1, helper.Content(group).Split(new string[] { "传真" }, StringSplitOptions.None).Length - 1);
		}

		[Fact]
		public void AShorterResultPageGoesOnAndALostContinuedQueryEnds()
		{
			AbstractSearchEngine engine = LoadEngine();
			engine.TargetUrlHelper.Parse("href='/company/1.htm' href='/company/2.htm'");
			engine.TargetUrlHelper.Parse("href='/company/1.htm'");
			// A result page with fewer links than the one before it does not mark the end.
			Assert.False(engine.TargetUrlHelper.IsEnd);

			engine.IsContinue = true;
			bool ended = false;
			// With IsContinue set, the query for area=sh is expected to return false. It runs on a
			// background thread with a 10 s Join, so a hang fails the test and does not block it.
			Thread query = new Thread(delegate() { ended = !engine.QueryHelper.Query("area=sh"); });
			query.IsBackground = true;
			query.Start();
			Assert.True(query.Join(10000) && ended, "the continued query did not end");
		}

		[Fact]
		public void TheFilterPropertiesDropCompaniesWithoutTheirField()
		{
			AbstractSearchEngine engine = LoadEngine();
			TargetPageHelper helper = new TargetPageHelper();
			helper.SearchEngine = engine;
			TargetUrlGroup group = new TargetUrlGroup();
			group.PageId = "company";
			TargetUrl url = new TargetUrl();
			url.Path = "http://www.jobs.example/company/3.htm";
			group.TargetUrls.Add(url);
			PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			try
			{
				// Page 3's company has a phone but no mobile. Filtering on Phone keeps it, and
				// filtering on MobilePhone returns a row with an empty FullName.
				Assert.Equal("东莞市戊己塑胶制品有限公司", helper.Process(group).Companys[0].FullName);
				properties.SetProperty("SearchEngine.Core.Filter.Phone", true);
				Assert.Equal("东莞市戊己塑胶制品有限公司", helper.Process(group).Companys[0].FullName);
				properties.SetProperty("SearchEngine.Core.Filter.MobilePhone", true);
				Assert.Equal("", helper.Process(group).Companys[0].FullName);
			}
			finally
			{
				// Both filters go back to false on the shared service, so other tests are not
				// filtered.
				properties.SetProperty("SearchEngine.Core.Filter.Phone", false);
				properties.SetProperty("SearchEngine.Core.Filter.MobilePhone", false);
			}
		}
	}
}
