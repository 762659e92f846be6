using System;
using System.Collections;
using System.Threading;
using System.Xml;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 搜索器: drives a search of one target web on its own thread. The navigator walks the result
	/// pages of each query while TargetWeb.PerfectThreads workers parse the target pages found on
	/// them and merge each company into the business server. The helpers come from the Create...
	/// Instance factories, which a site's engine overrides.
	/// </summary>
	public abstract class AbstractSearchEngine : ISearchEngine
	{
		protected ISearchEngineHost host;
		protected TargetWeb targetWeb;
		protected WebCatcher webCatcher;
		protected PrepareHelper prepareHelper;
		protected QueryHelper queryHelper;
		protected NavigateHelper navigateHelper;
		protected TargetUrlHelper targetUrlHelper;
		protected Thread currentThread;
		protected bool isStopByUser = false;
		protected bool isContinue = false;
		protected bool isNavigationDone = false;
		protected int badThreadCounter = 0;
		protected int pageCounter = 0;
		/// <summary>
		/// The query whose result pages are being walked; a continued search starts there again.
		/// </summary>
		protected string currentQuery = string.Empty;

		public AbstractSearchEngine()
		{
		}

		#region Factories
		protected virtual QueryHelper CreateQueryHelperInstance()
		{
			return new QueryHelper();
		}

		protected virtual NavigateHelper CreateNavigateHelperInstance()
		{
			return new NavigateHelper();
		}

		protected virtual TargetUrlHelper CreateTargetUrlHelperInstance()
		{
			return new TargetUrlHelper();
		}

		/// <summary>
		/// Each worker thread parses with a helper of its own.
		/// </summary>
		protected virtual TargetPageHelper CreateTargetPageHelperInstance()
		{
			return new TargetPageHelper();
		}
		#endregion

		#region Properties
		/// <summary>
		/// The host whose GetAvailableField gives the definitions Load reads.
		/// </summary>
		public ISearchEngineHost Host
		{
			get { return host; }
			set { host = value; }
		}

		public TargetWeb TargetWeb
		{
			get { return targetWeb; }
		}

		public WebCatcher WebCatcher
		{
			get { return webCatcher; }
		}

		public QueryHelper QueryHelper
		{
			get { return queryHelper; }
		}

		public NavigateHelper NavigateHelper
		{
			get { return navigateHelper; }
		}

		public TargetUrlHelper TargetUrlHelper
		{
			get { return targetUrlHelper; }
		}

		/// <summary>
		/// The thread of the running search.
		/// </summary>
		public Thread CurrentThread
		{
			get { return currentThread; }
		}

		public bool IsStopByUser
		{
			get { return isStopByUser; }
		}

		/// <summary>
		/// Set before Start to resume at the query the last search stopped in.
		/// </summary>
		public bool IsContinue
		{
			get { return isContinue; }
			set { isContinue = value; }
		}

		/// <summary>
		/// Requests that failed after all their retries.
		/// </summary>
		public int BadThreadCounter
		{
			get { return badThreadCounter; }
			set { badThreadCounter = value; }
		}
		#endregion

		/// <summary>
		/// Loads the target web definition of that id and makes the helpers for it.
		/// </summary>
		public void Load(Guid id)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(host.GetAvailableField(id));
			targetWeb = new TargetWeb();
			targetWeb.SearchEngine = this;
			targetWeb.Load(doc.DocumentElement);
			webCatcher = new WebCatcher();
			webCatcher.SearchEngine = this;
			prepareHelper = new PrepareHelper();
			prepareHelper.SearchEngine = this;
			queryHelper = CreateQueryHelperInstance();
			queryHelper.SearchEngine = this;
			navigateHelper = CreateNavigateHelperInstance();
			navigateHelper.SearchEngine = this;
			targetUrlHelper = CreateTargetUrlHelperInstance();
			targetUrlHelper.SearchEngine = this;
		}

		/// <summary>
		/// Starts the search on its own thread, after the last one has ended.
		/// </summary>
		public void Start()
		{
			if (currentThread != null)
				currentThread.Join();
			isStopByUser = false;
			currentThread = new Thread(new ThreadStart(Run));
			currentThread.IsBackground = true;
			currentThread.Start();
		}

		/// <summary>
		/// Ends the search; the target URLs still waiting are dropped.
		/// </summary>
		public void Stop()
		{
			isStopByUser = true;
			targetUrlHelper.AvailableTargetUrl.Reset();
		}

		protected virtual void Run()
		{
			pageCounter = 0;
			isNavigationDone = false;
			string query = isContinue ? currentQuery : string.Empty;
			if (!isContinue)
				VisitedTargetUrlQueue.SingletonInstance.Reset();
			targetWeb.Reset();
			targetUrlHelper.AvailableTargetUrl.Reset();
			ArrayList workers = new ArrayList();
			if (prepareHelper.Prepare())
			{
				for (int i = 0; i < targetWeb.PerfectThreads; i++)
				{
					Thread worker = new Thread(new ThreadStart(Work));
					worker.IsBackground = true;
					worker.Start();
					workers.Add(worker);
				}
				while (!isStopByUser && queryHelper.Query(query))
				{
					// A stop while the query waited for the last one's pages keeps that one current.
					if (!isStopByUser)
						currentQuery = queryHelper.QueryString;
					query = string.Empty;
					isContinue = false;
					while (!isStopByUser && !targetUrlHelper.IsEnd)
					{
						Thread.Sleep(targetWeb.TimeInterval);
						targetUrlHelper.Parse(navigateHelper.GetNextPage());
					}
				}
			}
			isNavigationDone = true;
			foreach (Thread worker in workers)
				worker.Join();
			OnFinished(new FinishedEventArgs(pageCounter));
		}

		/// <summary>
		/// A worker: parses target URL groups as the navigator queues them until the navigation is
		/// done and the queue empty, or the user stops.
		/// </summary>
		protected virtual void Work()
		{
			TargetPageHelper targetPageHelper = CreateTargetPageHelperInstance();
			targetPageHelper.SearchEngine = this;
			while (!isStopByUser)
			{
				TargetUrlGroup group = targetUrlHelper.GetAvailableTargetUrl();
				if (group == null)
				{
					if (isNavigationDone)
						break;
					Thread.Sleep(100);
					continue;
				}
				OnBeforeParseTargetUrl(new BeforeParseTargetUrlEventArgs(group));
				CompanyData company = targetPageHelper.Process(group);
				Interlocked.Increment(ref pageCounter);
				if (company.Companys.Count > 0 && company.Companys[0].FullName != null && company.Companys[0].FullName.Length > 0)
				{
					int result = Company.Merge(company);
					OnDataChanged(new DataChangeEventArgs(company.Companys[0], result));
				}
				Thread.Sleep(targetWeb.TimeInterval);
			}
		}

		#region Events
		public event DataChangeEventHandler DataChanged;
		public event BeforeParseTargetUrlEventHandler BeforeParseTargetUrl;
		public event FinishedEventHandler Finished;

		protected virtual void OnDataChanged(DataChangeEventArgs e)
		{
			if (DataChanged != null)
				DataChanged(this, e);
		}

		protected virtual void OnBeforeParseTargetUrl(BeforeParseTargetUrlEventArgs e)
		{
			if (BeforeParseTargetUrl != null)
				BeforeParseTargetUrl(this, e);
		}

		protected virtual void OnFinished(FinishedEventArgs e)
		{
			if (Finished != null)
				Finished(this, e);
		}
		#endregion
	}
}
