/*
 * Turns one target URL group into a single cleaned company record. Process may first ask the
 * server for a company by URL. Otherwise PrepareContent downloads every URL in the group, and
 * recurses into sub-links built from regex captures and, when named, from the page's HTML form.
 * Parse then fills row 0 of the company dataset, CompanyDataProcess normalizes contact and area
 * data, and Filter applies the configured required-field switches. All stages share
 * company.Companys[0], and an empty FullName marks a rejected record. SearchEngine must be set
 * before Process, because page definitions, encodings and query parameters are all read from it.
 */
namespace Talrevan.SearchEngine.Core
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;

	using Talrevan.Client.Core.Services;
	using Talrevan.Client.Core.Properties;

	using Talrevan.SearchEngine.Core.Components;
	using Talrevan.Business;
	using Talrevan.Business.Application.Entities;
	using Talrevan.Business.ServiceInterfaces;

	/// <summary>
	/// TargetPageHelper 的摘要说明。
	/// </summary>
	public class TargetPageHelper
	{
		/// <summary>
		/// Supplies the target web definition: its pages, fields, encodings and current query
		/// condition. It must be assigned through SearchEngine before Process is called.
		/// </summary>
		protected AbstractSearchEngine searchEngine			=	null;
		
		/// <summary>
		/// 目标Url（组）
		/// </summary>
		protected TargetUrlGroup  url						=	null;
		/// <summary>
		/// Result dataset shared by every stage. Parse clears its first table and adds one row, and
		/// all later stages edit Companys[0] in place. The same instance is reused across Process
		/// calls unless the server lookup replaces it.
		/// </summary>
		protected CompanyData company				=	null;

		/// <summary>
		/// Source of the SearchEngine.Core.Filter.* switches read by Filter.
		/// </summary>
		private  PropertyService  ps				= (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
		private  bool isGetCompanyFromTalrevan	= false;
		/// <summary>
		/// If the GetCompanyFromTalrevan app setting is missing or not a boolean, the parse error
		/// is swallowed and the server lookup stays off.
		/// </summary>
		public TargetPageHelper()
		{
			try
			{
				isGetCompanyFromTalrevan	= System.Boolean.Parse( System.Configuration.ConfigurationSettings.AppSettings["GetCompanyFromTalrevan"]) ;
			}
			catch
			{
			}

			// Created here so Process has a non-null dataset to return even when every stage
			// fails.
			company	=	new CompanyData();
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

		public CompanyData Process( TargetUrlGroup url )
		{
			this.url	=	url;

			string  emailContent	= string.Empty;
			try
			{
				// 从服务器获取Company
				if( isGetCompanyFromTalrevan )
				{
					// The server lookup is tried only when the group's first URL is a GET with no
					// sub-link. A lookup failure or an empty result falls through to scraping.
					if( url.TargetUrls[0].Method == HttpMethod.GET && url.TargetUrls[0].SubLink == null )
					{
						try
						{
							// This replaces company. A found result is returned as it comes,
							// without Parse, CompanyDataProcess or Filter.
							company	=	Authentication.GetCompanyByUrl( url.TargetUrls[0].Path );
							if( company.Companys.Count > 0 )
								return company;
						}
						catch( Exception )
						{
						}
					}
				}

				// 抓取相关网页
				string  content =	PrepareContent( ref url );

				// 分析内容
				Parse( content );

				// 处理company信息
				try
				{
					// A failure during normalization is swallowed on its own, so Filter still runs
					// on whatever Parse produced.
					CompanyDataProcess();
				}
				catch
				{}

				// filter
				Filter();
			}
			catch( Exception )
			{
			}

			// Returned even when a stage threw, so the row may be partly filled. An empty FullName
			// marks a rejected record.
			return company;
		}

		#region Fetch Content
		/// <summary>
		/// Parse Content
		/// </summary>
		protected virtual string PrepareContent( ref TargetUrlGroup urlGroup )
		{
			// All URLs of the group share one page definition, looked up by the group's PageId,
			// and so share one encoding.
			TargetPage  targetPage	=	this.SearchEngine.TargetWeb.TargetPages[urlGroup.PageId];
			string		encoding	=	targetPage.Encoding;

			WebCatcher	webCatcher	=	new WebCatcher();
			webCatcher.SearchEngine	=	this.SearchEngine;

			string  content			=	string.Empty;		// 抓取相关网页的内容
			string  sublinkContent	=	string.Empty;		// 抓取相关连接的内容
			string  totalContent	=	string.Empty;		// 抓取相关网页的内容 + 相关连接的内容

			// Each URL is fetched in order, and its text plus any sub-link text is appended. Parse
			// therefore sees one string for the whole group: two URLs give content1 + sub1 +
			// content2.
			foreach( TargetUrl url in urlGroup.TargetUrls )
			{
				// After fetching, double quotes become single quotes, and the ideographic space,
				// full-width colon and full-width comma become their ASCII forms. Tag expressions
				// therefore only need to match the ASCII forms.
				content			=	webCatcher.GetPage( url.Path, url.Method, url.PostData, encoding );
				// 替换特殊字符
				content			=	content.Replace("\"","'").Replace("\u3000", " " ).Replace("：",":").Replace("，",",");
				// 处理子连接
				sublinkContent	=	string.Empty;
				// A sub-link is resolved against this URL's own content. Its pages are fetched
				// through PrepareContent again, so nested sub-links recurse to any depth.
				if( url.SubLink != null )
					sublinkContent	=	ProcessSubLink( url.SubLink, content );

				totalContent	+=	content + sublinkContent;
			}

			return totalContent;
		}

		/// <summary>
		/// 处理子连接
		/// </summary>
		/// <param name="subLink"></param>
		/// <returns></returns>
		protected string  ProcessSubLink( Link subLink, string sourceContent )
		{
			// The sub-link expression is matched once against the parent page. Capture group 1
			// becomes parameter 0, group 2 becomes parameter 1, and so on. Example: the expression
			// id=(\d+) on text containing id=42 gives parameters[0] = "42".
			string		exp		=	subLink.Expression;
			Regex		regex	=	new Regex( exp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
			Match		match	=	regex.Match( sourceContent );
			string[]	parameters	=	new string[match.Groups.Count - 1];
			for( int j = 1; j < match.Groups.Count; j ++ )
				parameters[j-1]	=	match.Groups[j].Value;

			// 构造Url对象
			TargetUrlGroup  urlGroup;
			urlGroup	=	new TargetUrlGroup();
			// The new group takes the sub-link's PageId, so its pages are decoded with that page's
			// encoding rather than the parent's.
			urlGroup.PageId	=	subLink.PageId;

			TargetUrl	url;
			foreach( LinkUrl targetUrl in subLink.LinkUrls )
			{
				url				=	new TargetUrl();
				url.SubLink		=	targetUrl.SubLink;
				url.Path		=	targetUrl.Path;
				url.PostData	=	targetUrl.PostData;
				url.PageId		=	subLink.PageId;

				// When a form name is given, GetPostData prepends that form's current field values
				// to PostData. This happens before the placeholder loop below, which then runs
				// over the combined post data.
				url.FormName			=	targetUrl.FormName;
				url.FormIndex			=	targetUrl.FormIndex;		// Form Index

				// 获取Form表单及其默认值
				if( url.FormName.Length > 0 )
					this.GetPostData( sourceContent, url );
				
				for( int j = 0; j < parameters.Length; j ++ )
				{
					// Each <%=j%> in Path and PostData is replaced with parameter j, URL-encoded
					// with the system default encoding. With the example above,
					// detail.asp?id=<%=0%> becomes detail.asp?id=42.
					url.Path		=	url.Path.Replace( "<%=" + j.ToString() + "%>", HttpUtility.UrlEncode( parameters[j], Encoding.Default ) );
					url.PostData	=	url.PostData.Replace( "<%=" + j.ToString() + "%>", HttpUtility.UrlEncode( parameters[j], Encoding.Default ) );
				}

				url.Method		=	targetUrl.Method;

				urlGroup.TargetUrls.Add( url );
			}

			// Returns the concatenated content of every sub-link URL; the caller appends it after
			// the parent content.
			return PrepareContent( ref urlGroup );
		}
		#endregion

		#region Process Sub Link
		/// <summary>
		/// 获取Form表单及其默认值
		/// </summary>
		/// <param name="content">网页</param>
		/// <param name="url">目标Url</param>
		protected void GetPostData( string content, TargetUrl url )
		{
			// Collects name=value pairs in form order, joined with "&". Afterwards the fixed
			// PostData is appended: fields a=1 and b=2 with fixed c=3 give a=1&b=2&c=3.
			string	postData		=	string.Empty;

			// 网页Encode
			Encoding    encoding    =   System.Text.Encoding.Default;
			try
			{
				// Falls back to the system default encoding when the page's encoding name is not
				// recognized.
				encoding    =   System.Text.Encoding.GetEncoding( this.SearchEngine.TargetWeb.TargetPages[url.PageId].Encoding );
			}
			catch
			{}

			// 如果表单名称不为空
			if( url.FormName.Length > 0 )
			{
				// Load Web
				mshtml.HTMLDocumentClass    doc = new mshtml.HTMLDocumentClass();		
				mshtml.IHTMLDocument2		document = doc as mshtml.IHTMLDocument2;
				// The page text is written into an MSHTML document so the HTML parser can resolve
				// the form and its current field values.
				document.write( new object[]{ content } );

				mshtml.IHTMLFormElement		form				=	null;
				// The form is picked by name and FormIndex from the document's forms collection.
				if( url.FormName.Length > 0 )
					form	=	(mshtml.IHTMLFormElement)document.forms.item( url.FormName, url.FormIndex );
				else
					form	=	(mshtml.IHTMLFormElement)document.forms.item( int.Parse( url.FormIndex ), 0 );

				// If no such form exists, PostData is left unchanged.
				if( form == null )
					return;

				// Get Collections of Form
				mshtml.HTMLFormElementClass    formHtml    =	(mshtml.HTMLFormElementClass)form.elements;
				System.Collections.IEnumerator enumerator	=	formHtml.IHTMLFormElement_GetEnumerator();
				while( enumerator.MoveNext() )
				{
					// Enumeration stops at the first null element.
					if( enumerator.Current == null )
						break;

					mshtml.IHTMLElement  elem = (mshtml.IHTMLElement)enumerator.Current;
				
					#region Input Element
					if( elem is mshtml.HTMLInputElementClass )
					{
						// An element that throws is skipped, and the rest of the form is still
						// read.
						try
						{
							string	paramValue			=	string.Empty;
							if( ((mshtml.HTMLInputElementClass)elem).value != null )
								paramValue		=	HttpUtility.UrlEncode( ((mshtml.HTMLInputElementClass)elem).value, encoding ).Replace("(","%28").Replace(")","%29").Replace("'","%27");

							string	paramName		=	HttpUtility.UrlEncode( ((mshtml.HTMLInputElementClass)elem).name, encoding ) ;
							// Inputs with an empty name are skipped.
							if( paramName.Length > 0 )
							{
								if( paramValue == null )
									paramValue	=	string.Empty;

								// Checkboxes and radio buttons contribute only when checked. Every
								// other input type, hidden and submit included, always
								// contributes.
								if( ((mshtml.HTMLInputElementClass)elem).type == "checkbox" || 
									((mshtml.HTMLInputElementClass)elem).type == "radio" )
								{
									if( ((mshtml.HTMLInputElementClass)elem).@checked == true )
										if( postData.Length == 0 )
											postData	=	string.Format( "{0}={1}", paramName, paramValue );
										else
											postData	+=	string.Format( "&{0}={1}", paramName, paramValue );
								}
								else
								{
									if( postData.Length == 0 )
										postData	=	string.Format( "{0}={1}", paramName, paramValue );
									else
										postData	+=	string.Format( "&{0}={1}", paramName, paramValue );
								}
							}
						}
						catch
						{}
					}
					#endregion

					#region Select Element
					else if( elem is mshtml.IHTMLSelectElement )
					{
						try
						{
							// A select contributes its current value under its name, with no check
							// for an empty name.
							string  paramValue			=	HttpUtility.UrlEncode( ((mshtml.IHTMLSelectElement)elem).value, encoding ) ;
							string  paramName			=	HttpUtility.UrlEncode( ((mshtml.IHTMLSelectElement)elem).name, encoding ) ;

							if( paramValue == null )
								paramValue	=	string.Empty;

							if( postData.Length == 0 )
								postData	=	string.Format( "{0}={1}", paramName, paramValue );
							else
								postData	+=	string.Format( "&{0}={1}", paramName, paramValue );
						}
						catch
						{}
					}
					#endregion
				}
			}

			// 合并固定值
			if( url.PostData.Length > 0 )
				url.PostData	=	postData + "&" + url.PostData;
			else
				url.PostData	=	postData;
		}

		/// <summary>
		/// 处理地区
		/// </summary>
		protected virtual void ProcessArea()
		{
			// Called last in CompanyDataProcess, after Address has been trimmed. FullName serves
			// as the fallback source for city and province.
			string  fullName	=	company.Companys[0].FullName;
			string  address		=	company.Companys[0].Address;

			#region PostalCode
			// Runs only when no postal code was parsed. A six-digit number in parentheses is taken
			// from the address and removed from it: "abc (123456)" gives PostalCode "123456" and
			// Address "abc ".
			if( company.Companys[0].PostalCode.Length == 0 )
			{
				try
				{
					string  exp		=	@"\(\d{6}\)";
					// Empty parentheses are removed before matching.
					address			=	company.Companys[0].Address.Replace("()","");
					Regex	regex	=	new Regex(exp, RegexOptions.IgnoreCase | RegexOptions.Multiline);
					if( address.Length > 0 )
					{
						Match	match	=	regex.Match( address );
						if( match.Success )
							company.Companys[0].PostalCode	=	match.Value.Replace("(","").Replace(")","");
						else
							company.Companys[0].PostalCode	=	string.Empty;

						address		=	regex.Replace( address, "" );
						company.Companys[0].Address			=	address;
					}
				}
				catch
				{}
			}
			#endregion

			#region City
			// Maps the position of each city name found in the address to that name. When two
			// names start at the same position, Add throws and the name listed first is kept.
			Hashtable  hashMatchCitys	=	new Hashtable();
			DataRowView[]   cityRows		=	LookUpManager.Instance.GetLookUp( "Citys" );
			foreach( DataRowView row in cityRows )
			{
				string  cityName		=	row["Name"].ToString();
				int     cityIndex		=	address.IndexOf( cityName );
				if( cityIndex != -1 )
				{
					try
					{
						hashMatchCitys.Add( cityIndex, cityName );
					}
					catch
					{
					}

					continue;
				}
			}

			if( hashMatchCitys.Count > 0 )
			{
				// The city found earliest in the address wins: matches at positions 2 and 9 select
				// the one at 2.
				int		firstCityIndex	=	999;
				foreach( int cityIndex in hashMatchCitys.Keys )
					if( cityIndex < firstCityIndex )
						firstCityIndex	=	cityIndex;

				company.Companys[0].City		=	hashMatchCitys[firstCityIndex].ToString();
			}
			else if( company.Companys[0].City.Length == 0 )
			{
				// Used only when the address names no city and City is still empty. The first
				// listed city contained in the full name is taken.
				cityRows	=	LookUpManager.Instance.GetLookUp( "Citys" );
				foreach( DataRowView row in cityRows )
				{
					string  cityName		=	row["Name"].ToString();
					if( fullName.IndexOf( cityName ) != -1 )
					{
						company.Companys[0].City		=	cityName;
						break;
					}
				}
			}
			#endregion

			#region Province
			// 通过市区获取省份
			if( company.Companys[0].City.Length > 0 )
				company.Companys[0].Province			=	LookUpManager.Instance.GetProvinceByCity( company.Companys[0].City );
			else
			{
				// 按名称查找省份
				DataRowView[]   provinceRows	=	LookUpManager.Instance.GetLookUp( "Provinces" );
				// Used only without a city. Each province in lookup order is checked against the
				// address and then the full name. A province listed earlier that matches only the
				// full name therefore wins over a later one that matches the address.
				foreach( DataRowView row in provinceRows )
				{
					string  provinceName		=	row["Name"].ToString();
					if( address.IndexOf( provinceName ) != -1 )
					{
						company.Companys[0].Province		=	provinceName;
						break;
					}
					else if( fullName.IndexOf( provinceName ) != -1 )
					{
						company.Companys[0].Province		=	provinceName;
						break;
					}
				}
			}

			// When province and city come out equal, the city is cleared so the name is kept once,
			// as the province.
			if( company.Companys[0].Province == company.Companys[0].City )
				company.Companys[0].City	=	string.Empty;
			#endregion
		}


		/// <summary>
		/// 处理company信息
		/// </summary>
		protected virtual void CompanyDataProcess()
		{
			#region 数据库过滤
			// A name of three characters or fewer rejects the record by emptying FullName. It also
			// skips all further normalization, including ProcessArea.
			string  fullName	=	company.Companys[0].FullName;
			if( fullName.Length <= 3 )
			{
				company.Companys[0].FullName	=	string.Empty;
				return;
			}
			#endregion

			#region 数字
			try
			{
				string	exp		=	@"^\d{1,}$";
				Regex	regex	=	new Regex( exp );
				// A contact person made only of digits also rejects the record.
				Match	match	=	regex.Match( company.Companys[0].Person  );
				if( match.Success )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}
			catch
			{}
			#endregion

			#region Email
			string  emailExp		=	@"[0-9a-zA-Z|_]+([-+.]\w+)*@[0-9a-zA-Z]+([-.][0-9a-zA-Z]+)*\.[0-9a-zA-Z]+([-.][0-9a-zA-Z]+)*";
			Regex	emailRegex		=	new Regex( emailExp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
			MatchCollection		mcEmail			=	null;
			try
			{
				mcEmail	=	emailRegex.Matches( company.Companys[0].EmailAddress.Replace("#","@") );
				company.Companys[0].EmailAddress	=	string.Empty;
				foreach( Match m in mcEmail )
				{
					if( company.Companys[0].EmailAddress.Length == 0 )
						company.Companys[0].EmailAddress	=	m.Value;
					else
						company.Companys[0].EmailAddress	+=	";" + m.Value;
				}
			}
			catch
			{}

			// 从说明中获取Email
			try
			{
				// Addresses found in the description are appended unless the field already
				// contains them, compared case-insensitively as substrings.
				mcEmail	=	emailRegex.Matches( company.Companys[0].Description );
				foreach( Match m in mcEmail )
				{
					if( company.Companys[0].EmailAddress.Length == 0 )
						company.Companys[0].EmailAddress		=	m.Value;
					else
					{
						if( company.Companys[0].EmailAddress.ToLower().IndexOf( m.Value.ToLower() ) == -1 )
							company.Companys[0].EmailAddress	+=	";" + m.Value;
					}
				}
			}
			catch
			{}
			#endregion

			#region Web

			// 公司的Web为：http://www.Company.com 格式
			//		且URL中包含Company的部分内容
			string  webExp		=	@"(http\://)?(www.)*[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(/\S*)?";
			Regex	webRegex	=	new Regex( webExp, RegexOptions.IgnoreCase | RegexOptions.Multiline );			
			// An existing Web value is cut down to its first URL-like match, or emptied if there
			// is none.
			if( company.Companys[0].Web.Length > 0 )
			{
				Match	mWeb	=	webRegex.Match( company.Companys[0].Web );
				if( mWeb.Success )
					company.Companys[0].Web		=	mWeb.Value;
				else
					company.Companys[0].Web		=	string.Empty;
			}

			// 从说明中获取Web
			if( company.Companys[0].Web.Length == 0 )
			{
				// The description fallback uses a pattern that requires the www part, so bare
				// domain names in free text are not taken.
				webExp		=	@"(http\://)?(www.)[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(/\S*)?";
				webRegex	=	new Regex( webExp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
				try
				{
					Match	mWeb	=	webRegex.Match( company.Companys[0].Description );
					if( mWeb.Success )
						company.Companys[0].Web		=	mWeb.Value;
				}
				catch
				{
				}
			}

			#endregion

			#region 邮政编码
			if( company.Companys[0].PostalCode.Length > 0 )
			{
				// Keeps the first run of six digits. In .NET, \d also matches full-width digits,
				// so ProcessNumeric runs afterwards to turn them into ASCII.
				string  postalCodeExp	=	@"\d{6}";
				Regex	postalCodeRegex	=	new Regex( postalCodeExp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
				try
				{
					Match	mPostalCode	=	postalCodeRegex.Match( company.Companys[0].PostalCode );
					if( mPostalCode.Success )
						company.Companys[0].PostalCode	=	mPostalCode.Value;
					else
						company.Companys[0].PostalCode	=	string.Empty;
				}
				catch
				{}

				company.Companys[0].PostalCode			=	ProcessNumeric( company.Companys[0].PostalCode );
			}
			#endregion

			#region Fax
			// Fax and Phone values shorter than 7 characters, and mobile numbers shorter than 11,
			// are dropped. Longer values only have their full-width digits converted.
			if( company.Companys[0].Fax.Length < 7  )
				company.Companys[0].Fax	=	string.Empty;
			else
				company.Companys[0].Fax	=	ProcessNumeric( company.Companys[0].Fax );
			#endregion

			#region Phone

			if( company.Companys[0].Phone.Length < 7  )
				company.Companys[0].Phone	=	string.Empty;
			else
				company.Companys[0].Phone	=	ProcessNumeric( company.Companys[0].Phone );

			if( company.Companys[0].MobilePhone.Length < 11 )
				company.Companys[0].MobilePhone	=	string.Empty;
			else
				company.Companys[0].MobilePhone	=	ProcessNumeric( company.Companys[0].MobilePhone );

			#endregion

			#region Other
			// Person
			company.Companys[0].Person				=	company.Companys[0].Person.Replace("\r", "" ).Replace("\n", "" ).Replace("\t", "" ).Trim();

			// Address
			company.Companys[0].Address				=	company.Companys[0].Address.Replace("\r", "" ).Replace("\n", "" ).Replace("\t", "" ).Trim();
			#endregion

			// Runs last so area detection sees the trimmed address.
			ProcessArea();
		}
		#endregion

		/// <summary>
		/// 处理数字
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		private	string  ProcessNumeric( string number )
		{
			// Converts full-width digits to ASCII, so "０１２" becomes "012". Every other character
			// is left as it is.
			return number.Replace("１", "1").
						  Replace("２", "2").
						  Replace("３", "3").
						  Replace("４", "4").
						  Replace("５", "5").
						  Replace("６", "6").
						  Replace("７", "7").
						  Replace("８", "8").
						  Replace("９", "9").
						  Replace("０", "0");
		}

		/// <summary>
		/// 对搜索的内容过滤
		/// </summary>
		protected virtual void Filter()
		{
			// Each enabled switch (default false) rejects the record by emptying FullName when its
			// field is empty. Checking stops at the first rejection.
			if( ps.GetProperty( "SearchEngine.Core.Filter.Person", false ) )
			{
				if( company.Companys[0].Person.Length == 0 )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}

			if( ps.GetProperty( "SearchEngine.Core.Filter.Web", false ) )
			{
				if( company.Companys[0].Web.Length == 0 )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}

			if( ps.GetProperty( "SearchEngine.Core.Filter.MobilePhone", false ) )
			{
				if( company.Companys[0].MobilePhone.Length == 0 )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}

			if( ps.GetProperty( "SearchEngine.Core.Filter.Phone", false ) )
			{
				if( company.Companys[0].Phone.Length == 0 )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}

			if( ps.GetProperty( "SearchEngine.Core.Filter.Fax", false ) )
			{
				if( company.Companys[0].Fax.Length == 0 )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}

			if( ps.GetProperty( "SearchEngine.Core.Filter.EmailAddress", false ) )
			{
				if( company.Companys[0].EmailAddress.Length == 0 )
				{
					company.Companys[0].FullName	=	string.Empty;
					return;
				}
			}
		}

		/// <summary>
		/// 解析网页内容
		/// </summary>
		/// <param name="content"></param>
		protected virtual void   Parse( string content )
		{
			// 获取解析表
			TargetPage  targetPage		=	this.SearchEngine.TargetWeb.TargetPages[url.PageId];
			
			// 清空公司
			company.Tables[0].Rows.Clear();
			// A single blank row is added, so every column holds a typed default rather than
			// DBNull and later string operations on it work.
			company.Tables[0].Rows.Add( InitializeDataWithBlankRow( company.Tables[0] ) );
			CompanyData.CompanysRow row			=	company.Companys[0];

			// 设置Url
			row.Url			=	url.TargetUrls[0].Path;
			// Url, method and post data come from the group's first URL; FromWeb comes from the
			// target web's name.
			row.Method		=	url.TargetUrls[0].Method.ToString();
			row.PostData	=	url.TargetUrls[0].PostData;
			row.FromWeb		=	this.SearchEngine.TargetWeb.Name;

			// 逐个字段解析
			foreach( Field field in targetPage.Fields )
			{
				// Process Url
				if( field.Value.Length > 0 )
				{
					// A field with a fixed Value takes that value and skips extraction.
					row[field.Name]				=	field.Value;
					continue;
				}

				if( field.Equal.Length > 0 )
				{
					// 获取查询条件
					try
					{
						// An Equal of the form <%=name%> copies the query parameter's selected
						// option text, or its raw value when nothing is selected. Any other Equal
						// copies another column of the row. Extraction still runs afterwards and
						// may append to this value.
						if( field.Equal.IndexOf("%=") > 0 )
						{
							string  paramName			=	field.Equal.Replace("<%=","").Replace("%>","");
							if( searchEngine.TargetWeb.CurrentQueryCondition.Parameters.Contains( paramName ) )
								if( searchEngine.TargetWeb.CurrentQueryCondition.Parameters[paramName].SelectedOption != null )
									row[field.Name]				=	searchEngine.TargetWeb.CurrentQueryCondition.Parameters[paramName].SelectedOption.Text;
								else
									row[field.Name]				=	searchEngine.TargetWeb.CurrentQueryCondition.Parameters[paramName].Value;
						}
						else
							row[field.Name]				=	row[field.Equal];
					}
					catch
					{}
				}
				
				// Process Content
				string		subContent			=		content;
				// subPos records where the first tag's first match begins in content. After the
				// field is stored, content is cut at that position, so later fields search only
				// from there onward.
				string		destString			=		string.Empty;
				int			subPos				=		-1;

				// 逐个Tag解析
				foreach( Tag tag in field.Tags )
				{
					// 如果源字符串为空，不进行后续处理
					if( subContent.Length == 0 )
						break;

					try
					{
						// 正则表达式解析
						string	exp		=	tag.Expression;
						// Tags are chained: each tag searches the text left by the previous one,
						// and an empty result stops the chain. Within a tag, group tag.Index of
						// the first match fills destString when it is empty. Further matches are
						// appended only when Join is non-empty.
						Regex   regex	=	new Regex( exp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
						MatchCollection	matches		=	regex.Matches( subContent );
						foreach( Match match in matches )
						{
							if( subPos == -1 )
								subPos	=	match.Index;

							if( destString.Length == 0 )
								destString		=	match.Groups[tag.Index].Value;
							else
							{
								// check if there is any join characters
								if( tag.Join.Length > 0 )
									destString	=	destString + tag.Join + match.Groups[tag.Index].Value;
							}
						}

						// 当前结果全部压入下个Tag的源字符串中
						subContent		=	destString;
					}
					catch( System.Exception )
					{
					}
				}

				try
				{
					// <br>, <br /> and <p> are turned into line breaks before the tag stripping below
					// would remove them.
					destString			=	destString.
												Replace("\r", ""  ).
												Replace("\n", ""  ).
												Replace("<br>","\r\n").
												Replace("<br />","\r\n").
												Replace("<p>","\r\n\r\n").
												Replace("\t", " " ).Trim();

					// HTML标签过滤								
					string  htmlExp		=	@"<(.*?|\n*?)>|&(.{1,8});|<script(.*?|\n*?)>(.*?|\n*?)</script>";
					// Every tag, character entity such as &nbsp; and script block is replaced by a
					// space.
					Regex	htmlRegex	=	new Regex( htmlExp, RegexOptions.IgnoreCase | RegexOptions.Multiline );
					destString			=	htmlRegex.Replace( destString, " " );

					// erase string
					if( field.Erases != null )
						foreach( Erase erase in field.Erases )
						{
							// An erase with no expression removes its literal Value. Otherwise
							// regex matches are replaced with Replacement, and an invalid
							// expression is skipped.
							if( erase.Expression.Length == 0 )
								destString		=	destString.Replace( erase.Value, "" );
							else
							{
								try
								{
									Regex	replaceRegex	=	new Regex( erase.Expression, RegexOptions.IgnoreCase | RegexOptions.Multiline );
									destString	=	replaceRegex.Replace( destString, erase.Replacement );
								}
								catch
								{}
							}
						}

					// append to row data
					if( row[field.Name].ToString().Length == 0 )
						row[field.Name]	=	destString.Trim();
					else
					{
						// When the column already holds text, the new text is appended with the
						// first tag's Join. It is wrapped in parentheses when that Join is empty
						// or "()": "A" plus "B" gives "A(B)".
						if( destString.Trim().Length > 0 )
						{
							if( field.Tags[0].Join != "()" && field.Tags[0].Join.Length > 0 )
								row[field.Name]	=	row[field.Name] + field.Tags[0].Join + destString.Trim();
							else
								row[field.Name]	=	row[field.Name] + "(" + destString.Trim() + ")";
						}
					}

					// 截掉已经分析过的字符
					if( subPos > 0 )
						content	=	content.Substring( subPos );

				}
				catch( System.Exception )
				{
				}
			}
		}

		/// <summary>
		/// 获取空行
		/// </summary>
		/// <returns></returns>
		public DataRow InitializeDataWithBlankRow(DataTable table)
		{
			// Fills each column by type: strings get "", the listed numeric types 0, Boolean
			// false, Guid a fresh value, and DateTime the current time formatted as yyyy-MM-dd
			// HH:mm:ss. Other types keep the table defaults. The row is returned detached, and the
			// caller adds it.
			DataRow row	=	table.NewRow();

			foreach( DataColumn col in row.Table.Columns )
			{
				if( col.DataType.FullName == "System.String" )
					row[col]	=	"";
				else if( col.DataType.FullName == "System.Int16" ||
					col.DataType.FullName == "System.Int32" ||
					col.DataType.FullName == "System.Int64" ||
					col.DataType.FullName == "System.UInt16" ||
					col.DataType.FullName == "System.UInt32" ||
					col.DataType.FullName == "System.UInt64" ||
					col.DataType.FullName == "System.Byte" ||
					col.DataType.FullName == "System.Decimal" ||
					col.DataType.FullName == "System.Single" || 
					col.DataType.FullName == "System.Double" )
					row[col]	=	0;
				else if( col.DataType.FullName == "System.Boolean" )
					row[col]	=	false;
				else if( col.DataType.FullName == "System.Guid" )
					row[col]	=	Guid.NewGuid();
				else if( col.DataType.FullName == "System.DateTime" )
					row[col]	=	DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			}

			return row;
		}
	}
}
