using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using Xunit;

using Talrevan.Business.Security;
using Talrevan.SearchEngine.Core;
using Talrevan.Stubs.WebSites;

namespace Talrevan.Tests
{
	/// <summary>
	/// The web sites stand-in over tests/data/search, reached through the user's proxy settings
	/// as the search engines reach a site.
	/// </summary>
	public class SiteProxy : IDisposable
	{
		public readonly WebSites Sites;

		public SiteProxy()
		{
			string root = Path.GetDirectoryName(typeof(SiteProxy).Assembly.Location);
			while (!File.Exists(Path.Combine(root, "Talrevan.sln")))
				root = Path.GetDirectoryName(root);
			Sites = new WebSites(Path.Combine(root, "tests/data/search"), 0);
			UserSettings.Instance.IsProxy = true;
			UserSettings.Instance.ProxyServer = "127.0.0.1";
			UserSettings.Instance.ProxyServerPort = Sites.Port.ToString();
		}

		/// <summary>
		/// How many requests began with the given text ("GET http://...").
		/// </summary>
		public int Requests(string request)
		{
			int count = 0;
			foreach (string made in Sites.Requests.ToArray())
				if (made.StartsWith(request))
					count++;
			return count;
		}

		/// <summary>
		/// Runs the engine to its end; each harvested company as column name to text.
		/// </summary>
		public static ArrayList Harvest(AbstractSearchEngine engine)
		{
			ArrayList companys = ArrayList.Synchronized(new ArrayList());
			AutoResetEvent finished = new AutoResetEvent(false);
			engine.DataChanged += delegate(object sender, DataChangeEventArgs e) {
				Hashtable company = new Hashtable();
				foreach (DataColumn column in e.Row.Table.Columns)
					company[column.ColumnName] = e.Row[column].ToString();
				companys.Add(company);
			};
			engine.Finished += delegate(object sender, FinishedEventArgs e) { finished.Set(); };
			engine.Start();
			Assert.True(finished.WaitOne(60000), "the search did not finish");
			return companys;
		}

		/// <summary>
		/// The harvested company of that name.
		/// </summary>
		public static Hashtable Company(ArrayList companys, string fullName)
		{
			foreach (Hashtable company in companys)
				if ((string)company["FullName"] == fullName)
					return company;
			throw new Xunit.Sdk.XunitException(fullName + " was not harvested");
		}

		public void Dispose()
		{
			Sites.Stop();
			UserSettings.Instance.IsProxy = false;
		}
	}
}
