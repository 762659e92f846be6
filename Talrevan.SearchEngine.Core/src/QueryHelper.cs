/*
 * Runs one search per call. Each call takes the next query string from the current query
 * condition, raises Querying, and fetches the result page. It then resets the navigate helper and
 * the target URL helper and passes that page to both, in that order. In continue mode it first
 * advances the condition until the saved query string comes round again.
 */
using System;
using System.Text;
using System.Threading;
using System.Web;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// QueryHelper 总结说明。
	/// </summary>
	public class QueryHelper
	{
		public QueryHelper()
		{			
		}

		public void Reset()
		{
		}

		#region public properties
		public AbstractSearchEngine SearchEngine
		{
			get
			{
				return searchEngine; 
			}
			set
			{
				searchEngine = value;
			}
		}

		public string QueryString
		{
			get
			{
				return queryString;
			}
		}
		#endregion

		/// <summary>
		/// Hook for subclasses; it runs before each fresh query but not in continue mode.
		/// </summary>
		protected virtual void PostProcessConfigureParameter()
		{
		}

		public virtual bool Query(string queryString)
		{
			// Continue mode only applies when a saved query string is given; an empty one falls
			// through to a fresh query.
			if (this.SearchEngine.IsContinue && queryString.Length > 0)
			{
				for(;;)
				{
					// Advances the condition until the saved query comes round again; if it does
					// not, the conditions run out and the search ends.
					string next = this.SearchEngine.TargetWeb.CurrentQueryCondition.Next();
					if (next == queryString || next == null)
					{
						queryString = next;
						break;
					}
				}
				
			}
			else
			{
				PostProcessConfigureParameter();
				while (this.SearchEngine.TargetUrlHelper.TargetUrlCount>0) Thread.Sleep(100);
				queryString = this.SearchEngine.TargetWeb.CurrentQueryCondition.Next();
			}
			// A null next value means the conditions have run out, so no request is made.
			if (queryString==null) 
			{
				return false;
			}
			this.queryString = queryString;
			OnQuerying(new QueryEventArgs(queryString));
			string targetEncoding = this.SearchEngine.TargetWeb.CurrentQueryCondition.Encoding;
			string targetAction = PrepareQueryAction(queryString);			
			// The query string is sent both as request data and, for GET, inside the URL built by
			// PrepareQueryAction.
			string content = this.SearchEngine.WebCatcher.GetPage(targetAction,this.SearchEngine.TargetWeb.CurrentQueryCondition.Method,queryString,targetEncoding);

			// Reset must come before Parse, because Parse only adds form fields and Reset restores
			// the initial page index.
			this.SearchEngine.NavigateHelper.Reset();
			this.SearchEngine.NavigateHelper.Parse(content);
			this.SearchEngine.TargetUrlHelper.Reset();
			this.SearchEngine.TargetUrlHelper.Parse(content);
			
			return true;
		}

		/// <summary>
		/// 获取查询的action
		/// </summary>
		protected virtual string PrepareQueryAction(string queryParameter)
		{			
			// Placeholders of the form `<%=Name%>` are filled from the condition's parameters. A
			// selected option wins over Value, and the value is encoded only when the parameter
			// names an encoding.
			string action = this.SearchEngine.TargetWeb.CurrentQueryCondition.Action;
			foreach (Parameter parameter in searchEngine.TargetWeb.CurrentQueryCondition.Parameters)
			{
				// An error on one parameter, such as an unknown encoding, is swallowed and leaves
				// that placeholder as it is.
				try
				{
					if (parameter.Encoding.Length == 0)
					{
						if (parameter.SelectedOption != null)
							action = action.Replace("<%=" + parameter.Name + "%>",parameter.SelectedOption.Value);
						else
							action = action.Replace("<%=" + parameter.Name + "%>",parameter.Value);
					}
					else
					{
						if (parameter.SelectedOption != null)
							action = action.Replace("<%=" + parameter.Name + "%>",HttpUtility.UrlEncode(parameter.SelectedOption.Value,Encoding.GetEncoding(parameter.Encoding)));
						else
							action = action.Replace("<%=" + parameter.Name + "%>",HttpUtility.UrlEncode(parameter.Value,Encoding.GetEncoding(parameter.Encoding)));
					}
				}
				catch (Exception)
				{
				}
			}
			// Only GET appends the query to the URL, using "?" or "&" depending on whether the
			// action already has a query part.
			if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Method == HttpMethod.GET && queryParameter.Length>0)
			{
				if (action.IndexOf("?")==-1)
					action = action + "?" + queryParameter;
				else
					action = action + "&" + queryParameter;
			}
			return action;
		}

		#region private fields

		protected AbstractSearchEngine searchEngine;

		protected string queryString;
		#endregion

		/// <summary>
		/// Backing delegate for the explicitly implemented Querying event.
		/// </summary>
		QueryEventHandler querying;
		/// <summary>
		/// 正在查询
		/// </summary>
		protected void OnQuerying(QueryEventArgs e)
		{
			if (querying!=null)
			{
				querying(this,e);
			}
		}
		public event QueryEventHandler Querying
		{
			add
			{
				querying+=value;
			}
			remove
			{
				querying-=value;
			}
		}
	}
}
