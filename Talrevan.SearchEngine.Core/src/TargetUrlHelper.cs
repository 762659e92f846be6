/*
 * Extracts the URL groups behind one search-result page and queues them for download. Parse runs
 * every result link expression over the page. It fills each link's URL templates from the regex
 * captures and the current query parameters, and folds GET post data into the query string. It
 * then compares the new groups with the previous page's groups to decide whether paging has ended,
 * and pushes them into the queue. GetAvailableTargetUrl hands queued groups out. Reset clears the
 * paging state, and leaves the queue as it is.
 */
namespace Talrevan.SearchEngine.Core
{
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;
	using System.Web;

	using Talrevan.SearchEngine.Core.Components;

	/// <summary>
	/// TargetUrlHelper 的摘要说明。
	/// </summary>
	public class TargetUrlHelper
	{
		protected AbstractSearchEngine   searchEngine		=	null;

		/// <summary>
		/// 目标Url队列
		/// </summary>
		protected AvailableTargetUrlQueue   availableTargetUrl	=	null;
		/// <summary>
		/// 目标Url组
		/// </summary>
		protected TargetUrlGroup[]		  targetUrlGroups		=	null;

		protected int					visitedLastPageCounter	=	0;

		protected int					index				=	0;
		/// <summary>
		/// Recomputed by each Parse. It is true when a page yields no links or repeats the previous
		/// page, subject to the navigator's final decision, and Reset clears it.
		/// </summary>
		protected bool					isEnd				=	false;

		public TargetUrlHelper()
		{
			availableTargetUrl	=	new AvailableTargetUrlQueue();
		}

		public AvailableTargetUrlQueue AvailableTargetUrl
		{
			get
			{
				return this.availableTargetUrl;
			}
		}

		/// <summary>
		/// Target Web
		/// </summary>
		public AbstractSearchEngine SearchEngine
		{
			get
			{
				return this.searchEngine;
			}
			set
			{
				this.searchEngine	=	value;
			}
		}

		/// <summary>
		/// 是否结束
		/// </summary>
		public bool IsEnd
		{
			get
			{
				return isEnd;
			}
		}

		/// <summary>
		/// 初始值（在查询第二页时使用）
		/// </summary>
		public void Reset()
		{
			// Forgets the previous page's groups, so the next Parse cannot be judged a repeat.
			// Groups already queued stay queued.
			index				=	0;
			targetUrlGroups		=	null;
			isEnd				=	false;
		}

		public int TargetUrlCount
		{
			get
			{
				return availableTargetUrl.Count;
			}
		}

		#region 分析网页
		/// <summary>
		/// 分析网页
		/// </summary>
		/// <param name="content"></param>
		public virtual void Parse( string content )
		{
			ArrayList  list		=	new ArrayList();
			try
			{
				// Empty content yields no groups and so ends paging.
				if( content.Length > 0 )
				{
					// 获取Link
					foreach( Link link in this.SearchEngine.TargetWeb.CurrentQueryResult.Links )
					{
						string  exp		=	link.Expression;
						Regex   regex	=	new Regex( exp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
						MatchCollection	matches		=	regex.Matches( content );
						foreach( Match match in matches )
						{
							string	targetUrlFrom	=	match.Value;
							// Capture group 1 fills <%=0%>, group 2 fills <%=1%>, and so on, each
							// URL-encoded with the system default encoding.
							string[]	parameters	=	new string[match.Groups.Count - 1];
							for( int j = 1; j < match.Groups.Count; j ++ )
								parameters[j-1]	=	match.Groups[j].Value;

							// 构造Url对象
							TargetUrlGroup  urlGroup;
							urlGroup	=	new TargetUrlGroup();
							foreach( LinkUrl targetUrl in link.LinkUrls )
							{
								TargetUrl	url;
								url				=	new TargetUrl();
								url.SubLink		=	targetUrl.SubLink;
								url.Path		=	targetUrl.Path;
								url.PostData	=	targetUrl.PostData;
								url.PageId		=	link.PageId;

								url.FormName			=	targetUrl.FormName;
								url.FormIndex			=	targetUrl.FormIndex;		// Form Index
								// After the captures, each <%=Name%> in Path gets the parameter's
								// selected option value, or its raw value when none is selected.
								// The text is URL-encoded, with the parameter's own encoding, only
								// when the parameter names one. PostData gets no parameter
								// substitution.
								for( int j = 0; j < parameters.Length; j ++ )
								{
									url.Path		=	url.Path.Replace( "<%=" + j.ToString() + "%>", HttpUtility.UrlEncode( parameters[j], System.Text.Encoding.Default ) );
									url.PostData	=	url.PostData.Replace( "<%=" + j.ToString() + "%>", HttpUtility.UrlEncode( parameters[j], System.Text.Encoding.Default ) );
								}

								// 处理查询参数
								foreach( Parameter parameter in searchEngine.TargetWeb.CurrentQueryCondition.Parameters )
									if( parameter.Encoding.Length == 0 )
										if( parameter.SelectedOption != null )
											url.Path	=	url.Path.Replace( "<%=" + parameter.Name + "%>", parameter.SelectedOption.Value );
										else
											url.Path	=	url.Path.Replace( "<%=" + parameter.Name + "%>", parameter.Value );
									else
										if( parameter.SelectedOption != null )
											url.Path	=	url.Path.Replace( "<%=" + parameter.Name + "%>", HttpUtility.UrlEncode( parameter.SelectedOption.Value, System.Text.Encoding.GetEncoding( parameter.Encoding ) ) );
										else
											url.Path	=	url.Path.Replace( "<%=" + parameter.Name + "%>", HttpUtility.UrlEncode( parameter.Value, System.Text.Encoding.GetEncoding( parameter.Encoding ) ) );

								// 获取Method
								url.Method		=	targetUrl.Method;

								// 后处理
								PostProcessUrl( url );

								// PostProcessUrl has already run, so GET groups are compared by a
								// Path that includes the folded post data.
								urlGroup.TargetUrls.Add( url );
							}
							urlGroup.PageId			=	link.PageId;
							list.Add( urlGroup );
						}
					}
				}

				// Process Index
				int	targetUrlGroupCount	=	0;
				if( targetUrlGroups != null)
					targetUrlGroupCount		=	targetUrlGroups.Length;

				// With no links, paging ends. The navigator then gets the final say on isEnd, and
				// the new groups replace the previous ones for the next comparison even when
				// paging has ended.
				if( list.Count == 0 )
					isEnd	=	true;
				else
				{
					if( targetUrlGroups != null )
					{
						// Ends when every group, by position, repeats the previous page: Path is
						// compared for GET, PostData otherwise. This means paging has stopped
						// advancing. A page with fewer groups does not repeat the previous one.
						TargetUrlGroup[]   newTargetUrlGroups	=	list.ToArray(typeof(TargetUrlGroup)) as TargetUrlGroup[];
						// Example: previous page [A, B] and new page [A, B, C] pass the length
						// check and match, so paging ends. A new page [A] has fewer groups, so
						// paging continues.
						isEnd				=	newTargetUrlGroups.Length >= targetUrlGroups.Length;
						for( int j = 0; isEnd && j < targetUrlGroups.Length; j ++ )
						{
							if( targetUrlGroups[j].TargetUrls[0].Method == HttpMethod.GET )
							{
								if( targetUrlGroups[j].TargetUrls[0].Path != newTargetUrlGroups[j].TargetUrls[0].Path )
								{
									isEnd		=	false;
									break;
								}
							}
							else
							{
								if( targetUrlGroups[j].TargetUrls[0].PostData != newTargetUrlGroups[j].TargetUrls[0].PostData )
								{
									isEnd		=	false;
									break;
								}
							}
						}
					}
				}
				// 判断导航器是否处理终止状态
				isEnd	=	this.SearchEngine.NavigateHelper.IsEnd( isEnd );

				// 获取解析后的Urls
				targetUrlGroups				=	list.ToArray(typeof(TargetUrlGroup)) as TargetUrlGroup[];

				// 压入队列中
				AddQueue();
			}
			catch
			{}
		}

		/// <summary>
		/// Url后处理
		/// </summary>
		/// <param name="url"></param>
		protected virtual void PostProcessUrl( TargetUrl url )
		{
			// For GET, PostData is appended to Path after "?" or "&", depending on whether a query
			// string already exists, and is then cleared. With k=1, a.asp becomes a.asp?k=1 and
			// a.asp?x=2 becomes a.asp?x=2&k=1. Other methods keep their PostData.
			if( url.Method == HttpMethod.GET )
			{
				if( url.PostData.Length > 0 )
					if( url.Path.IndexOf( "?" ) == -1 )
						url.Path	+=	"?" + url.PostData;
					else
						url.Path	+=	"&" + url.PostData;

				url.PostData	=	string.Empty;
			}
		}
		#endregion

		public TargetUrlGroup GetAvailableTargetUrl()
		{
			return availableTargetUrl.GetValidUrl();
		}

		/// <summary>
		/// 将Url加入下载列队中
		/// </summary>
		protected void AddQueue()
		{
			// Every group of the current page is queued, including those of a page judged to be
			// the last.
			for( int j = 0; j < targetUrlGroups.Length; j ++ )
				availableTargetUrl.Add( targetUrlGroups[j] );
		}
	}
}
