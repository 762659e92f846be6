/*
 * Models a target site read from an XML element, and keeps one shared record of visited URL hash
 * codes. Load reads the site's attributes, an optional prepare element, and every queryCondition,
 * queryResult and targetPage element into the collections, then makes the first condition current.
 * CurrentTargetPage and CurrentQueryResult look up entries by that condition's Identity, so
 * switching with SelectQueryCondition changes both. VisitedTargetUrlQueue holds hash codes in a
 * Hashtable that is cleared once it grows past 200 entries, while Count keeps the total number
 * added.
 */
using System;
using System.Collections;
using System.Xml;

using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
	/// <summary>
	/// 目标站点
	/// </summary>
	public class TargetWeb
	{
		/// <summary>
		/// 搜索引擎名称
		/// </summary>
		protected string name;
		/// <summary>
		/// 搜索引擎地址
		/// </summary>
		protected string url;
		/// <summary>
		/// 间隔时间，单位：毫秒
		/// </summary>
		protected int timeInterval;
		/// <summary>
		/// 精彩线程数量
		/// </summary>
		protected int perfectThreads;
		/// <summary>
		/// 搜索引擎
		/// </summary>
		protected AbstractSearchEngine searchEngine;
		/// <summary>
		/// 登录表单对象
		/// </summary>
		protected SignInForm signInForm;
		/// <summary>
		/// 查询条件集合
		/// </summary>
		protected QueryConditionCollection queryConditions;
		/// <summary>
		/// 查询结果集合
		/// </summary>
		protected QueryResultCollection queryResults;
		/// <summary>
		/// 目标页面集合
		/// </summary>
		protected TargetPageCollection targetPages;
		/// <summary>
		/// 目标站点预处理操作
		/// </summary>
		protected Prepare prepare;
		
		protected QueryCondition currentQueryCondition;

		/// <summary>
		/// The collections and Prepare are created here so Load can fill them. The timeInterval of
		/// 0 and perfectThreads of 20 stay in effect whenever Load cannot parse those attributes.
		/// </summary>
		public TargetWeb()
		{
			this.prepare = new Prepare();
			this.queryConditions = new QueryConditionCollection();
			this.queryResults = new QueryResultCollection();
			this.targetPages = new TargetPageCollection();
			this.timeInterval = 0;
			this.perfectThreads = 20;
		}

		/// <summary>
		/// Forwards to the current condition, so Load or the CurrentQueryCondition setter must have
		/// set one first.
		/// </summary>
		public void Reset()
		{
			currentQueryCondition.Reset();
		}

		/// <summary>
		/// 获取搜索引擎
		/// </summary>
		public AbstractSearchEngine SearchEngine
		{
			get{ return this.searchEngine;}
			set{ this.searchEngine = value;}
		}
		
		/// <summary>
		/// 获取名称
		/// </summary>
		public string Name
		{
			get{return this.name;}
		}

		/// <summary>
		/// 获取地址
		/// </summary>
		public string Url
		{
			get{return this.url;}
		}

		/// <summary>
		/// 获取间隔时间
		/// </summary>
		public int TimeInterval
		{
			get{return this.timeInterval;}
		}

		/// <summary>
		/// 获取精彩线程数量
		/// </summary>
		public int PerfectThreads
		{
			get{return this.perfectThreads;}
			set{this.perfectThreads = value;}
		}

		/// <summary>
		/// 获取预处理操作
		/// </summary>
		public Prepare Prepare
		{
			get{return this.prepare;}
		}

		public QueryCondition CurrentQueryCondition
		{
			get{ return currentQueryCondition; }
			set{ currentQueryCondition = value; }
		}

		public TargetPage CurrentTargetPage
		{
			// Target pages are keyed by the same Identity string as query conditions, so the page
			// returned follows whichever condition is current.
			get{ return this.targetPages[this.CurrentQueryCondition.Identity];}
		}

		public QueryResult CurrentQueryResult
		{
			// Does the same lookup as CurrentTargetPage, against the query result collection.
			get{return this.queryResults[this.CurrentQueryCondition.Identity];}
		}
	
		/// <summary>
		/// 获取查询条件集合
		/// </summary>
		public QueryConditionCollection QueryConditions
		{
			get{ return this.queryConditions;}			
		}

		/// <summary>
		/// 获取目标页面集合
		/// </summary>
		public TargetPageCollection TargetPages
		{
			get{ return this.targetPages;}			
		}

		/// <summary>
		/// 切换查询条件
		/// </summary>
		/// <param name="identity">查询条件标识</param>
		public void SelectQueryCondition(string identity)
		{
			// An identity that is not in the collection leaves the current condition unchanged and
			// raises no error.
			if(this.queryConditions.Contains(identity))
				this.currentQueryCondition = this.queryConditions[identity];
		}

		/// <summary>
		/// 装载配置文件
		/// </summary>
		/// <param name="node">配置节点</param>
		public virtual void Load(XmlNode node)
		{
			// The XmlAttributeCollection indexer returns null for a missing attribute, so a
			// missing name or url throws here and the exception leaves Load.
			this.name = node.Attributes["name"].InnerText;
			this.url = node.Attributes["url"].InnerText;
			try
			{
				// A missing or non-numeric attribute is swallowed here, which keeps the
				// constructor default of 0 ms or the value from an earlier Load.
				this.timeInterval = int.Parse(node.Attributes["timeInterval"].InnerText);
			}
			catch{}
			try
			{
				this.perfectThreads = int.Parse(node.Attributes["perfectThreads"].InnerText);
			}
			catch{}
			//目标站点预处理操作
			try
			{
				// GetElementsByTagName searches all descendants, and [0] takes the first match in
				// document order. If anything in this block throws, the catch sets prepare to
				// null, and the Prepare property then returns null.
				XmlNode preparenode = ((XmlElement)node).GetElementsByTagName("prepare")[0];
				this.prepare.Load(preparenode);
			}
			catch
			{
				prepare = null;
			}
			//查询条件
			XmlNodeList queryConditionNodes =((XmlElement)node).GetElementsByTagName("queryCondition");
			QueryCondition queryCondition;
			// Each call appends to the collections, so loading twice into one instance keeps the
			// conditions from both loads.
			foreach(XmlNode item in queryConditionNodes)
			{
				queryCondition = new QueryCondition();
				queryCondition.Load(item);
				this.queryConditions.Add(queryCondition);
			}
			// The first queryCondition element in document order becomes the current condition.
			currentQueryCondition = queryConditions[0];
			//查询结果
			XmlNodeList queryResultNodes =((XmlElement)node).GetElementsByTagName("queryResult");
			QueryResult queryResult;
			foreach(XmlNode item in queryResultNodes)
			{
				queryResult = new QueryResult();
				queryResult.Load(item);
				this.queryResults.Add(queryResult);
			}
			//目标页面
			XmlNodeList targetPageNodes =((XmlElement)node).GetElementsByTagName("targetPage");
			TargetPage targetPage;
			foreach(XmlNode item in targetPageNodes)
			{
				targetPage = new TargetPage();
				targetPage.Load(item);
				this.targetPages.Add(targetPage);
			}
		}
	}

	/// <summary>
	/// 已经访问过的目标页面URL队列
	/// </summary>
	public class VisitedTargetUrlQueue
	{
		/// <summary>
		/// 队列
		/// </summary>
		protected Hashtable queue;

		/// <summary>
		/// 包含的解析过的目标页面URL数量
		/// </summary>
		protected int count = 0;

		/// <summary>
		/// 包含的解析过的目标页面URL数量
		/// </summary>
		public int Count
		{
			get{ return this.count;}
		}

		/// <summary>
		/// The protected constructor and the static field below give one shared instance. Reset is
		/// called here to create the table before its first use.
		/// </summary>
		protected VisitedTargetUrlQueue()
		{
			Reset();
		}

		static public readonly VisitedTargetUrlQueue SingletonInstance = new VisitedTargetUrlQueue();

		public void Reset()
		{
			if(this.queue == null)
				this.queue = new Hashtable();
			// Clear runs through a synchronized wrapper over the same table, so it takes that
			// table's SyncRoot lock. Count is left alone, so it keeps counting across resets.
			Hashtable.Synchronized(this.queue).Clear();
		}

		/// <summary>
		/// 检查是否存已经访问过指定的URL
		/// </summary>
		/// <param name="hashCode">URL哈希码</param>
		/// <returns>已经访问过返回true，否则返回false</returns>
		public bool Contains(int hashCode)
		{
			lock(this.queue.SyncRoot)
			{
				return Hashtable.Synchronized(this.queue).Contains(hashCode);
			}
		}

		/// <summary>
		/// 添加已经访问过的URL
		/// </summary>
		/// <param name="hashCode">URL哈希码</param>
		public void Add(int hashCode)
		{
			// For example, after 201 adds the table holds 201 entries. On the 202nd add, 201 >
			// 200, so the table is cleared and then holds 1 entry, while Count reaches 202. Hashes
			// dropped by the clear make Contains return false again.
			if(Hashtable.Synchronized(this.queue).Count > 200)
				Reset();
			// Hashtable.Add throws ArgumentException when the hash is already present, so count is
			// not incremented in that case.
			Hashtable.Synchronized(this.queue).Add(hashCode, null);
			count++;
		}
	}
}
