/*
 * Downloads web page source text and images over HTTP, with optional proxy settings read from
 * UserSettings.Instance and one cookie container shared by every instance. GetPage is the entry
 * point for pages: it sets the encoding field, sends the request to GetPageByGet or GetPageByPost,
 * and turns network failures into retries or an empty string. Both fetch methods read the whole
 * body with the encoding GetPage chose and wait out META refresh delays. The GET path also follows
 * refresh targets and some redirect pages, either by looping or by handing off to the POST path.
 * The attached search engine, when set, is checked for a user stop and told about fetches that
 * fail for good.
 */
namespace Talrevan.SearchEngine.Core
{
	using System;
	using System.Drawing;
	using System.Net;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using Talrevan.Business.Security;
	using Talrevan.SearchEngine.Core.Components;
	using System.Threading;
	using System.Web;

	/// <summary>
	/// WebCatcher 或取网页源代码
	/// </summary>
	public class WebCatcher
	{
		/// <summary>
		/// Optional; when null, GetPage skips the stop check and the bad-thread count.
		/// </summary>
		protected AbstractSearchEngine searchEngine;
		/// <summary>
		/// Set by GetPage before each attempt and read by both fetch methods to encode post data
		/// and decode the response body.
		/// </summary>
		protected Encoding encoding = Encoding.Default;
		/// <summary>
		/// Static, so cookies set by any response, such as a login POST, are sent by later requests
		/// from every instance.
		/// </summary>
		protected static CookieContainer cookieContainer = new CookieContainer();
		/// <summary>
		/// Counts failed attempts within one GetPage call; reset at its start and after giving up
		/// on a network error.
		/// </summary>
		protected int retryCounter = 0;

		/// <summary>
		/// Constractors
		/// </summary>
		public WebCatcher()
		{
		}

		public AbstractSearchEngine SearchEngine
		{
			get{return searchEngine;}
			set{searchEngine = value;}
		}

		/// <summary>
		/// Catch web page's source code by GET or POST method
		/// </summary>
		/// <param name="url">web page's URL</param>
		/// <param name="method">Http methods：GET or POST</param>
		/// <param name="postData">post data</param>
		/// <param name="strencoding">Name of the page's text encoding</param>
		/// <returns>Web page's source code</returns>
		public string GetPage(string url, HttpMethod method, string postData, string strencoding)
		{
			string responseCode = string.Empty;
			retryCounter = 0;	/// 重试计数器

			while(true)
			{
				// Checked before every attempt, retries included, so a user stop ends the loop
				// with an empty string.
				if (searchEngine != null && searchEngine.IsStopByUser)
					return string.Empty;

				try
				{
					// An unknown encoding name throws here, and the general catch below treats
					// that like any failed attempt and retries it.
					this.encoding = System.Text.Encoding.GetEncoding(strencoding);
					if (method == HttpMethod.GET)
						return this.GetPageByGet(url, ref responseCode);
					else
						return this.GetPageByPost(url, postData, ref responseCode);

				}
				catch(WebException e)
				{
					switch(e.Status)
					{
						// Transient network failures: the counter rises before the test, so there
						// are at most 10 retries, 11 attempts in all, with a 100 ms pause before
						// each retry.
						case WebExceptionStatus.ConnectFailure:
						case WebExceptionStatus.ConnectionClosed:
						case WebExceptionStatus.KeepAliveFailure:
						case WebExceptionStatus.NameResolutionFailure:
						case WebExceptionStatus.ProxyNameResolutionFailure:
						case WebExceptionStatus.RequestCanceled:
						case WebExceptionStatus.SendFailure:
						case WebExceptionStatus.Timeout:
						case WebExceptionStatus.UnknownError:
						case WebExceptionStatus.MessageLengthLimitExceeded:
						case WebExceptionStatus.ReceiveFailure:
							retryCounter ++;	/// 超时，重试
							if(retryCounter <= 10)	/// 最多只重试 10 次
							{
								Thread.Sleep(100);	///重试之间必须相距 100 毫秒以下
								continue;
							}
							
							// After the last retry the failure is counted on the engine as a bad
							// thread.
							if (searchEngine != null)
								searchEngine.BadThreadCounter ++;

							retryCounter = 0;
							return string.Empty;

						// Protocol errors, such as an HTTP error status, return at once without a
						// retry.
						case WebExceptionStatus.ServerProtocolViolation:
						case WebExceptionStatus.ProtocolError:
							return string.Empty;
					}
				}
				catch(Exception)
				{
					// Any other exception, such as a bad proxy port or META delay number, uses the
					// same counter and limit but leaves BadThreadCounter unchanged.
					retryCounter ++;	/// 超时，重试
					if(retryCounter <= 10)	/// 最多只重试 10 次
					{
						Thread.Sleep(100);	///重试之间必须相距 100 毫秒以下
						continue;
					}
					return string.Empty;
				}

				// Reached only for WebException statuses not listed above, which end the call with
				// an empty string and no retry.
				break;
			}

			return string.Empty;
		}

		/// <summary>
		/// Catch image stream and invert to image type
		/// </summary>
		/// <param name="url">image's URL</param>
		/// <returns>Image in source page</returns>
		public System.Drawing.Image GetImage(string url)
		{
			// Any failure, whether in the request, the proxy settings or image decoding, gives
			// null instead of an exception.
			try
			{	
				Stream stream = null;
				HttpWebResponse httpWebResponse = null;
				HttpWebRequest httpWebRequest = null;

				httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
				if(UserSettings.Instance.IsProxy)
				{
					WebProxy proxy = new WebProxy(UserSettings.Instance.ProxyServer, int.Parse(UserSettings.Instance.ProxyServerPort));
					proxy.BypassProxyOnLocal = true;
					proxy.Credentials = new NetworkCredential(UserSettings.Instance.ProxyUserName, UserSettings.Instance.ProxyPassword);
					httpWebRequest.Proxy = proxy;
				}
			
				httpWebRequest.CookieContainer = cookieContainer;
				httpWebRequest.UserAgent="Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322)";
				httpWebRequest.Method = HttpMethod.GET.ToString();
				httpWebRequest.KeepAlive = true;

				httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;	
				stream = httpWebResponse.GetResponseStream();

				// The true argument tells Image.FromStream to use colour management data embedded
				// in the image.
				System.Drawing.Image image = System.Drawing.Image.FromStream(stream, true);
				return image;
			}
			catch(WebException)
			{
				return null;
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// 用 POST 登录
		/// </summary>
		/// <param name="url"></param>
		/// <param name="postData"></param>
		/// <param name="responseCode"></param>
		/// <returns></returns>
		protected virtual string GetPageByPost(string url, string postData, ref string responseCode)
		{
			// Every pass ends in a break, so this loop runs once.
			string htmlStr;
			while(true)
			{
				Stream response = null;
				Stream receiveStream = null;
				StreamReader reader = null;
				HttpWebResponse httpWebResponse = null;
				HttpWebRequest httpWebRequest = null;

				// 将 postData 转为 byte[]
				byte[] bData = encoding.GetBytes(postData);

				httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
				httpWebRequest.CookieContainer = cookieContainer;

				if(UserSettings.Instance.IsProxy)
				{
					WebProxy proxy = new WebProxy(UserSettings.Instance.ProxyServer, int.Parse(UserSettings.Instance.ProxyServerPort));
					proxy.BypassProxyOnLocal = true;
					proxy.Credentials = new NetworkCredential(UserSettings.Instance.ProxyUserName, UserSettings.Instance.ProxyPassword);
					httpWebRequest.Proxy = proxy;
				}

				httpWebRequest.AllowAutoRedirect = true;
				// The Referer is the same fixed value for every POST, whatever url is.
				httpWebRequest.Referer = "http://www.ecvv.com/myecvv/Login.html";
				httpWebRequest.Method = HttpMethod.POST.ToString();
				httpWebRequest.ContentType = "application/x-www-form-urlencoded";
				httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322)";
				// The length is the byte count in the chosen encoding, which differs from the
				// character count when postData holds multi-byte characters.
				httpWebRequest.ContentLength = bData.Length;
				httpWebRequest.KeepAlive = true;
				response = httpWebRequest.GetRequestStream();
				response.Write(bData, 0, bData.Length);
				response.Close();

				httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;	
				receiveStream = httpWebResponse.GetResponseStream();
				// responseCode receives the status name, such as OK, which is compared as a string
				// in the GET path.
				responseCode = httpWebResponse.StatusCode.ToString();
				reader = new StreamReader(receiveStream, encoding);

				htmlStr = reader.ReadToEnd();
				// Closing the response frees its connection; under mono an unclosed one holds it.
				reader.Close();

				string strRegex0 = @"<META(.*?)refresh(.*?)content=[""|'](\d+)(,*?)(;url=(.*?))*?[""|']";
				Regex re0 = new Regex(strRegex0, RegexOptions.IgnoreCase|RegexOptions.Singleline);
				Match ma0 = re0.Match(htmlStr);
				if(ma0.Success)
				{
					// Waits the delay in group 3 and returns the page; the same data is not posted
					// again and the refresh target is not followed.
					int sleepTime = int.Parse(ma0.Groups[3].Value);
					// The delay is in seconds; content="5" gives a 5000 ms sleep on this thread.
					Thread.Sleep(sleepTime*1000);
					break;
				}
				else
					break;
			}

			return htmlStr;
		}
		/// <summary>
		/// 用 GET 方式取网页
		/// 后面处理 META 跳转
		/// </summary>
		/// <param name="url"></param>
		/// <param name="responseCode"></param>
		/// <returns></returns>
		protected virtual string GetPageByGet(string url, ref string responseCode)
		{
			// Each pass fetches url; a META refresh that names a target replaces url and loops, so
			// a chain of such pages is followed until one has none.
			string htmlStr;
			while(true)
			{
				Stream receiveStream = null;
				StreamReader reader = null;
				HttpWebResponse httpWebResponse = null;
				HttpWebRequest httpWebRequest = null;

				// The true flag treats url as already escaped, so it is used as given.
				Uri uri = new Uri(url, true);

				httpWebRequest = WebRequest.Create(uri) as HttpWebRequest;
				if(UserSettings.Instance.IsProxy)
				{
					WebProxy proxy = new WebProxy(UserSettings.Instance.ProxyServer, int.Parse(UserSettings.Instance.ProxyServerPort));
					proxy.BypassProxyOnLocal = true;
					proxy.Credentials = new NetworkCredential(UserSettings.Instance.ProxyUserName, UserSettings.Instance.ProxyPassword);
					httpWebRequest.Proxy = proxy;
				}

				httpWebRequest.CookieContainer = cookieContainer;
				httpWebRequest.AllowAutoRedirect = true;
				httpWebRequest.UserAgent="Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322)";
				httpWebRequest.Method = HttpMethod.GET.ToString();
				httpWebRequest.KeepAlive = true;
				httpWebRequest.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*";
				httpWebRequest.Headers.Add("Accept-Language","zh-cn");
				httpWebRequest.Headers.Add("UA-CPU", "x86");

				httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;	
				receiveStream = httpWebResponse.GetResponseStream();
				responseCode = httpWebResponse.StatusCode.ToString();
				reader = new StreamReader(receiveStream, encoding);

				htmlStr = reader.ReadToEnd();
				// Closing the response frees its connection; under mono an unclosed one holds it.
				reader.Close();
				// Status names are compared as strings; a url containing redir.htm anywhere but at
				// its first character also enters this branch.
				if(responseCode == "MovedPermanently" || responseCode == "Found"
					|| url.IndexOf("redir.htm") > 0)
				{
					string originalUrl = HttpUtility.UrlDecode(httpWebResponse.Headers["Location"]);
					// With no Location header the requested url is examined instead.
					if(originalUrl == null) originalUrl = url;
					if(originalUrl.IndexOf("redir.htm") > 0)
					{
						// Takes up to 500 characters after curPage= as a path and appends it to
						// one of two fixed hosts, chosen by the page names the URL contains; with
						// no match only the host is used.
						string strRegex1 = @"curPage=(.{1,500})";
						Regex re1 = new Regex(strRegex1, RegexOptions.IgnoreCase|RegexOptions.Singleline);
						Match ma1 = re1.Match(originalUrl);
						if (originalUrl.IndexOf("SearchResult.aspx") > 0
							|| originalUrl.IndexOf("BrowseCompanyInfo.aspx") > 0)
							originalUrl = "http://searchjob.chinahr.com" + ma1.Groups[1].Value;
						else
							originalUrl = "http://jobs.chinahr.com" + ma1.Groups[1].Value;

						// The redirect target is fetched by POST with an empty srcWindowUrl field,
						// and its result replaces this page's.
						return this.GetPageByPost(originalUrl, "srcWindowUrl=", ref responseCode);
					}
				}

				string strRegex0 = @"<META(.*?)refresh(.*?)content=[""|'](\d+)(,*?)(;url=(.*?))*?[""|']";
				Regex re0 = new Regex(strRegex0, RegexOptions.IgnoreCase|RegexOptions.Singleline);
				Match ma0 = re0.Match(htmlStr);
				if(ma0.Success)
				{
					int sleepTime = int.Parse(ma0.Groups[3].Value);
					Thread.Sleep(sleepTime*1000);
					if(ma0.Groups[5].Length > 0)
					{
						string tempUrl = HttpUtility.UrlDecode(ma0.Groups[6].Value);
						uri = null;
						try
						{
							// An absolute target becomes the new url; a relative one makes this
							// constructor throw, which sends it to the catch below.
							uri = new Uri(tempUrl);
							url = uri.AbsoluteUri;
						}
						catch
						{
							// A relative target is joined to the current page's URL.
							url = new Uri(new Uri(url), tempUrl).AbsoluteUri;
						}
					}
					// A refresh that names no target gives this page.
					else
						break;
				}
				else
					break;
			}

			// The body of the last page fetched, after any refresh waits.
			return htmlStr;
		}
	}
}
