/*
 * Pages through a search result list once a query page has been fetched. Parse collects the fields
 * of the configured form into `form` and reads the highest page number from the page with a
 * configured regex. Each GetNextPage call then moves the page index forward, rebuilds the query
 * and form data from the navigation parameters, builds the URL and fetches the page through the
 * engine's web catcher. `form`, `queryString`, `query`, `postData` and `currentPageIndex` carry
 * state between these calls. Reset should run before Parse for each new query, because Parse only
 * adds to `form`.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// NavigateHelper 总结说明。
	/// </summary>
	public class NavigateHelper
	{
		public NavigateHelper()
		{
			// The two collections are created once and never replaced; Reset clears them in place.
			form = new NameValueCollection();
			queryString = new NameValueCollection();
		}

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

		public int CurrentPageIndex
		{
			get
			{
				return currentPageIndex; 
			}
			set
			{
				// The event is raised only when the value actually changes, so assigning the
				// current index again is silent. Reset writes the field directly and raises no
				// event.
				if (this.currentPageIndex!=value)
				{
					this.currentPageIndex=value;
					this.OnPageIndexChanged(new PageIndexChangedEventArgs(this.currentPageIndex));
				}
			}
		}

		public string Query
		{
			get
			{
				return query;
			}
			set
			{
				query = value;
			}
		}

		/// <summary>
		/// A value of 0 means the page-count regex failed or found nothing; IsEnd treats 0 as
		/// "unknown".
		/// </summary>
		public int MaxPageNumber
		{
			get
			{
				return maxPageNumber;
			}
		}

		public string PostData
		{
			get
			{
				return postData; 
			}
			set
			{
				postData = value;
			}
		}

		public virtual void Reset()
		{
			// Needs SearchEngine, its TargetWeb and CurrentQueryResult to be set. `maxPageNumber`
			// is not cleared here, so it keeps its last value until the next Parse reaches the
			// regex step.
			currentPageIndex = searchEngine.TargetWeb.CurrentQueryResult.Navigate.InitializePageIndex;
			form.Clear();
			queryString.Clear();
			query = string.Empty;
			postData = string.Empty;
		}

		public bool IsEnd(bool isEnd)
		{
			// With a known maximum of 5, index 5 gives false and index 6 gives true. With a
			// maximum of 0, the caller's own flag is returned unchanged.
			if (MaxPageNumber==0) {return isEnd;}
			else if (currentPageIndex<=MaxPageNumber) {return false;}
			else {return true;}
		}

		public virtual void Parse(string content)
		{
			// If the configured encoding name is empty or unknown, GetEncoding throws, and the
			// empty catch keeps the system default.
			Encoding encode = Encoding.Default;
			try
			{
				encode = Encoding.GetEncoding(this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Encoding);
			}
			catch{}

			//导航,收集navigate的信息,并建立navigate的query_string
			if (this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.FormName.Length>0)
			{
				// The HTML is loaded into an MSHTML document so that form elements can be listed
				// as a browser would parse them.
				mshtml.HTMLDocumentClass doc  = new mshtml.HTMLDocumentClass();
				mshtml.IHTMLDocument2 doc2 = doc;
				doc2.write(content);
				mshtml.IHTMLFormElement frm = null;
				if(this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.FormName.Length>0)
					frm = (mshtml.IHTMLFormElement)doc2.forms.item(this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.FormName,this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.FormIndex);
				else
					frm = (mshtml.IHTMLFormElement)doc2.forms.item(int.Parse(this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.FormIndex),0);

				// If no form matches, the method returns here and the max-page regex below is
				// skipped, so `maxPageNumber` keeps its earlier value.
				if (frm == null) return;

				mshtml.HTMLFormElementClass frmClass = (mshtml.HTMLFormElementClass)frm.elements;
				//处理action的表达式问题。
				if(this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Action.IndexOf("<%=form.action%>")!=-1)
				{
					// The placeholder is replaced inside the shared configuration object itself,
					// so later calls see the resolved action and no longer find the placeholder.
					this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Action = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Action.Replace("<%=form.action%>",frm.action);
				}
				System.Collections.IEnumerator enumerator = frmClass.IHTMLFormElement_GetEnumerator();
				// Enumeration also stops at the first null element.
				while(enumerator.MoveNext() && enumerator.Current!=null)
				{
					mshtml.IHTMLElement ele = (mshtml.IHTMLElement)enumerator.Current;
					if (ele is mshtml.IHTMLInputElement)
					{
						try
						{
							// UrlEncode leaves parentheses and apostrophes as they are, so they
							// are percent-encoded here as well.
							string value = HttpUtility.UrlEncode(((mshtml.IHTMLInputElement)ele).value ?? string.Empty,encode).Replace("(","%28").Replace(")","%29").Replace("'","%27");
							string name = ((mshtml.IHTMLInputElement)ele).name;
							// Inputs with an empty name are skipped; a null name throws, and the
							// catch skips that element.
							if (name.Length>0)
							{								
								if (value==null) value = string.Empty;
								{
									// Checkboxes and radios count only when checked. Every other
									// input type except button and submit is added, including
									// hidden fields.
									if (((mshtml.IHTMLInputElement)ele).type=="checkbox" || ((mshtml.IHTMLInputElement)ele).type=="radio")
									{
										// Add keeps every value of a repeated name; MarshalForm sends
										// each as its own field.
										if (((mshtml.IHTMLInputElement)ele).@checked) form.Add(name,value);
									}
									else if (((mshtml.IHTMLInputElement)ele).type != "button" && ((mshtml.IHTMLInputElement)ele).type != "submit") form.Add(name,value);									
								}
							}
						}
						catch{}
					}
					else if (ele is mshtml.IHTMLSelectElement)
					{	
						
						try
						{
							// The select's current value is used, and it is added even when the
							// select has no name. A null value becomes an empty string.
							string value = HttpUtility.UrlEncode(((mshtml.IHTMLSelectElement)ele).value,encode);
							string name = ((mshtml.IHTMLSelectElement)ele).name;
							if (value==null) value = string.Empty;
							form.Add(name,value);

						}
						catch{}
					}
				}
			}			

			try
			{
				string maxPageExpression = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.MaxPageExpression;
				// Singleline lets `.` match across line breaks in the page.
				Regex regEx = new Regex(maxPageExpression,RegexOptions.IgnoreCase|RegexOptions.Singleline);
				Match match = regEx.Match(content);
				// The group number comes from MaxPageIndex. If the group captures "12", the
				// maximum is 12; a bad pattern, a missing match or non-numeric text all give 0.
				maxPageNumber = int.Parse(match.Groups[this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.MaxPageIndex].Value);
			}
			catch
			{
				maxPageNumber = 0;
			}
		}

		/// <summary>
		/// Static, so one timestamp is shared by every instance in the process.
		/// </summary>
		static DateTime lastTime = DateTime.Now;

		public virtual string GetNextPage()
		{
			// For one specific target site, calls less than 6 seconds apart wait 4 seconds before
			// fetching. The timestamp is taken after that wait.
			if (this.SearchEngine.TargetWeb.Name == "www.job168.com")
			{
				if ((DateTime.Now - lastTime).TotalSeconds < 6)				
					System.Threading.Thread.Sleep(4000);
				lastTime = DateTime.Now;
			}


			// In continue mode the page index is not advanced, and the `query` and `postData`
			// values already held are sent again as they are.
			if (!this.SearchEngine.IsContinue)
			{
				this.PrepareParameter();
				query = MarshalQueryString();
				postData = MarshalForm();
			}

			// PrepareUrl puts `query` into the URL, and `postData` too when the method is GET. For
			// other methods, `postData` is passed to GetPage as the request data.
			string targetAction = PrepareUrl(query);			
			string navigateUrl = targetAction;
			string encoding = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Encoding;
			string content = this.SearchEngine.WebCatcher.GetPage(navigateUrl,this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Method,postData,encoding);
			return content;
		}

		protected virtual string PrepareUrl(string query)
		{
			// Placeholders are filled from the query condition's parameters, not the navigation
			// ones. A selected option wins over Value, and the value is URL-encoded only when the
			// parameter names an encoding.
			string action = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Action;
			if (action.IndexOf("<%=")>=0)
			{
				foreach (Parameter parameter in searchEngine.TargetWeb.CurrentQueryCondition.Parameters)
				{
					if (parameter.Encoding.Length==0)
					{
						if (parameter.SelectedOption!=null)
							action = action.Replace("<%=" + parameter.Name + "%>",parameter.SelectedOption.Value);
						else
							action = action.Replace("<%=" + parameter.Name + "%>",parameter.Value);
					}
					else
					{
						if (parameter.SelectedOption!=null)
							action = action.Replace("<%=" + parameter.Name + "%>",HttpUtility.UrlEncode(parameter.SelectedOption.Value,Encoding.GetEncoding(parameter.Encoding)));
						else
							action = action.Replace("<%=" + parameter.Name + "%>",HttpUtility.UrlEncode(parameter.Value,Encoding.GetEncoding(parameter.Encoding)));
					}
				}
			}

			string actionReplaceSource = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.ActionReplaceSource ;
			string actionReplaceDestination = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.ActionReplaceDestination ;

			if (actionReplaceSource.Length>0)
			{
				// This uses the raw `currentPageIndex`, not the multiplied index that
				// PrepareParameter computes.
				actionReplaceDestination = actionReplaceDestination.Replace("<%=PageIndex%>",currentPageIndex.ToString());
				action = action.Replace(actionReplaceSource,actionReplaceDestination);				
			}
			// The query is joined with "?" or "&" depending on whether the action already has a
			// query part. For example, "list.asp?k=1" plus "p=3" gives "list.asp?k=1&p=3".
			if (action.IndexOf("?")==-1)
			{
				if (query.Length>0)
					action = action + "?" + query;
			}
			else
			{
				if (query.Length>0)
					action = action + "&" + query;
			}
			// For GET, the form data goes into the URL as well, after `query`.
			if (this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Method == HttpMethod.GET)
			{
				if (action.IndexOf("?")==-1)
				{
					if (postData.Length>0)
						action = action + "?" + postData;
				}
				else
				{
					if (postData.Length>0)
						action = action + "&" + postData;
				}
			}
			return action;
		}

		/// <summary>
		/// Makes a query string for reuse.
		/// </summary>
		protected virtual string MarshalQueryString()
		{
			string result = string.Empty;

			foreach (string key in queryString.Keys)
			{
				// Values were already URL-encoded by PrepareParameter; keys are not encoded here.
				// Pairs are joined with "&" in insertion order.
				string temp = key + "=" + queryString[key].ToString();
				if (result.Length==0)
					result = temp;
				else
					result = result + "&" + temp;
			}
			return result;
		}

		/// <summary>
		/// Makes a form string for reuse.
		/// </summary>
		protected virtual string MarshalForm()
		{
			string result = string.Empty;

			// Each value of a repeated key gives its own pair, so "a" holding "1" and "2" becomes
			// "a=1&a=2". Keys are encoded here, and values are taken as already encoded.
			foreach (string key in this.form.Keys)
			foreach (string value in this.form.GetValues(key))
			{
				string temp = HttpUtility.UrlEncode(key) + "=" + value;

				if (result.Length==0)
					result = temp;
				else
					result = result + "&" + temp;
			}
			return result;
		}

		protected virtual void PrepareParameter()
		{				
			string pageIndexField = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.PageIndexField;
			// This goes through the property, so PageIndexChanged fires. The index sent is the
			// page index times PageIndexMultiple; index 3 with a multiple of 20 gives 60.
			CurrentPageIndex += 1;
			int nextPageIndex = CurrentPageIndex * this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.PageIndexMultiple;
			foreach (Parameter parameter in this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Parameters)
			{
				// Query-type parameters go to `queryString` and all others to `form`. Set replaces
				// any value Parse collected under the same name.
				NameValueCollection nvc = (parameter.ParameterType==ParameterType.Query? queryString : form);
				// An empty encoding name takes the system default, as Parse does.
				Encoding encode = parameter.Encoding.Length>0 ? Encoding.GetEncoding(parameter.Encoding) : Encoding.Default;

				// For a blank Value, the value is looked up in the query condition, by Name first
				// and then by Equal. The condition's Value is used if set, otherwise its selected
				// option. If that lookup throws, the parameter's own name is used as the value; if
				// neither key exists, the value is empty.
				if (parameter.Value.Trim().Length==0)
				{
					if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters.Contains(parameter.Name))
					{
						try
						{
							if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters[parameter.Name].Value!=null)
								nvc.Set(parameter.Name,HttpUtility.UrlEncode(this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters[parameter.Name].Value,encode));
							else
								nvc.Set(parameter.Name,HttpUtility.UrlEncode(this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters[parameter.Name].SelectedOption.Value,encode));
							
							
						}
						catch
						{
							nvc.Set(parameter.Name,parameter.Name);
						}
					}
					else if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters.Contains(parameter.Equal))
					{
						try
						{
							if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters[parameter.Equal].Value!=null)
								nvc.Set(parameter.Name,HttpUtility.UrlEncode(this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters[parameter.Equal].Value,encode));
							else
								nvc.Set(parameter.Name,HttpUtility.UrlEncode(this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters[parameter.Equal].SelectedOption.Value,encode));
						}
						catch
						{
							nvc.Set(parameter.Name,parameter.Name);
						}
						
					}
					else
					{
						nvc.Set(parameter.Name,string.Empty);
					}
				}
				else
				{
					// For a literal value, the `<%=PageIndex%>` placeholder is replaced by the
					// multiplied index before encoding.
					nvc.Set(parameter.Name,HttpUtility.UrlEncode(parameter.Value.Replace("<%=PageIndex%>",nextPageIndex.ToString()),encode));
				}
			}

			try
			{
				// After the parameters are applied, the page-index field in `form` is forced to
				// the new index. Only a placeholder inside it is replaced; otherwise the whole
				// value is replaced.
				if (form.Get(pageIndexField)!=null)
				{
					if (form[pageIndexField].IndexOf("<%=PageIndex%>")!=-1)
						form[pageIndexField] = form[pageIndexField].Replace("<%=PageIndex%>",nextPageIndex.ToString());
					else
						form[pageIndexField] = nextPageIndex.ToString();
				}
			}
			catch
			{
			}

			try
			{
				// The same page-index update is applied to the query-string collection.
				if (queryString.Get(pageIndexField)!=null)
				{
					if (queryString[pageIndexField].IndexOf("<%=PageIndex%>")!=-1)
						queryString[pageIndexField] = queryString[pageIndexField].Replace("<%=PageIndex%>",nextPageIndex.ToString());
					else
						queryString[pageIndexField] = nextPageIndex.ToString();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Backing delegate for the explicitly implemented PageIndexChanged event.
		/// </summary>
		PageIndexChangedEventHandler pageIndexChanged;
		protected void OnPageIndexChanged(PageIndexChangedEventArgs e)
		{
			if (pageIndexChanged!=null)
			{
				pageIndexChanged(this,e);
			}
		}
		public event PageIndexChangedEventHandler PageIndexChanged
		{
			add
			{
				pageIndexChanged+=value;
			}
			remove
			{
				pageIndexChanged-=value;
			}
		}
		#region private fields

		/// <summary>
		/// 表单集合
		/// </summary>
		protected NameValueCollection form;

		/// <summary>
		/// 查询字符串
		/// </summary>
		protected NameValueCollection queryString;

		/// <summary>
		/// 当前的搜索引擎
		/// </summary>		
		protected AbstractSearchEngine searchEngine;

		/// <summary>
		/// Starting value before the first Reset; Reset replaces it with the configured initial
		/// index.
		/// </summary>
		protected int currentPageIndex = 0;
		/// <summary>
		/// 翻页的关键字
		/// </summary>
		protected string pageIndexKey = string.Empty;
		/// <summary>
		/// 最大页数
		/// </summary>
		protected int maxPageNumber = 0;
		/// <summary>
		/// 待搜索的关键字
		/// </summary>
		protected string query;
		protected string postData;
		#endregion
	}
}
