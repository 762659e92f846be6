/*
 * Plugs a site-specific search engine into the Core framework: SearchEngineHost creates
 * SearchEngine, whose factory methods supply this namespace's navigate, query, target-URL and
 * target-page helpers. TargetUrlHelper.Parse extracts a quoted urlKey from page content and
 * percent-encodes it. NavigateHelper then writes that key into each search URL, so until a Parse
 * has matched, the key it inserts is empty. TargetPageHelper fetches a company script referenced
 * by each result page, normalises its punctuation and appends it to the page content.
 */
using System;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;
using System.Text.RegularExpressions;

namespace Talrevan.SearchEngine.ChinaHR
{
    /// <summary>
    /// Pages are numbered from 1 here, and both the constructor and Reset restore that start value.
    /// </summary>
    public class NavigateHelper : Core.NavigateHelper
    {
        public NavigateHelper()
        {
            this.currentPageIndex = 1;
        }
        /// <summary>
        /// 重新设置页号
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Set after base.Reset so the index restarts at 1 whatever value the base reset
            // leaves.
            this.currentPageIndex = 1;
        }

        protected override string PrepareUrl(string query)
        {
            string mainUrl = base.PrepareUrl(query);
            
            // The cast holds because SearchEngine.CreateTargetUrlHelperInstance returns this
            // namespace's TargetUrlHelper; before a matching Parse, UrlKey is empty and the result
            // reads "urlKey=".
            string urlKey = ((TargetUrlHelper)this.SearchEngine.TargetUrlHelper).UrlKey;
            // Only the literal placeholder "urlKey=url" is replaced; a URL without it is returned
            // unchanged.
            return mainUrl.Replace("urlKey=url", "urlKey=" + urlKey);
        }
    }
    /// <summary>
    /// 查询辅助
    /// </summary>
    public class QueryHelper : Core.QueryHelper
    {
        /// <summary>
        /// 查询辅助
        /// </summary>
        public QueryHelper()
        {

        }

    }
    /// <summary>
    /// Each factory returns this namespace's subclass, which the helpers rely on when they cast
    /// SearchEngine members.
    /// </summary>
    public class SearchEngine : AbstractSearchEngine
    {
        public SearchEngine()
        {
        }
        protected override Core.TargetUrlHelper CreateTargetUrlHelperInstance()
        {
            return new TargetUrlHelper();
        }
        protected override Core.NavigateHelper CreateNavigateHelperInstance()
        {
            return new NavigateHelper();
        }
        protected override Core.TargetPageHelper CreateTargetPageHelperInstance()
        {
            return new TargetPageHelper();
        }

        protected override Core.QueryHelper CreateQueryHelperInstance()
        {
            return new QueryHelper();
        }
    }
    /// <summary>
    /// 主持对象
    /// </summary>
    public class SearchEngineHost : AbstractSearchEngineHost
    {
        public SearchEngineHost()
        {

        }

       
        /// <summary>
        /// 创建引擎实例
        /// </summary>
        /// <returns></returns>
        protected override AbstractSearchEngine GetSearchEngineInstance()
        {
            return new SearchEngine();
        }


        
    }

      
    /// <summary>
    /// 结果页对象
    /// </summary>
    public class TargetPageHelper:Core.TargetPageHelper
    {
        public TargetPageHelper()
        {
        }

        private void RetrieveCompanyProfile()
        {
        }

 

        /// <summary>
        /// 页内容预处理
        /// </summary>
        /// <returns></returns>
        protected override string PrepareContent(ref TargetUrlGroup url)
        {
            this.url = url;
            string content = base.PrepareContent(ref url);

            // The match value includes the leading slash and the ".js" suffix; if the page has no
            // such reference, m.Value is empty and only the site root is requested.
            string pattern = "/companyjs/(.*?).js";
            Regex reg = new Regex(pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match m = reg.Match(content);
            string companyUri = @"http://jobs.chinahr.com/" + m.Value;

            TargetPage targetPage = this.SearchEngine.TargetWeb.TargetPages[url.PageId];
            // The company script is decoded with the same encoding as the result page it belongs
            // to.
            string encoding = targetPage.Encoding;

            WebCatcher wc = new WebCatcher();
            string companyContent = wc.GetPage(companyUri, HttpMethod.GET, string.Empty, encoding);
            // Double quotes become single quotes, and the ideographic space U+3000, full-width
            // colon and full-width comma become their ASCII forms before the text is appended.
            companyContent = companyContent.Replace("\"", "'").Replace("\x3000", " ").Replace("：", ":").Replace("，", ",");

            return content + companyContent;
        }
    }

    /// <summary>
    /// 目标地址辅助
    /// </summary>
    public class TargetUrlHelper : Core.TargetUrlHelper
    {
        /// <summary>
        /// Holds the percent-encoded key from the most recent successful Parse; a Parse with no
        /// match keeps the previous value.
        /// </summary>
        public string UrlKey = string.Empty;
        /// <summary>
        /// Requires exactly one whitespace character on each side of "=", so urlKey = "ab" captures
        /// ab.
        /// </summary>
        private static string pattern = "urlKey\\s=\\s\"(.*?)\"";
        private static Regex reg = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        public TargetUrlHelper()
        { }

        public override void Parse(string content)
        {
            base.Parse(content);
            Match m = reg.Match(content);
             if (m.Success)
                 UrlKey = transform(m.Groups[1].Value);
         }

        /// <summary>
        /// Emits "%" plus the uppercase hex of each UTF-16 code unit, so "ab" gives "%61%62". A '%'
        /// character (hex 25) yields a bare "%", and code units above 0xFF produce more than two
        /// hex digits.
        /// </summary>
        private string transform(string s)
        {
            string result = string.Empty;
            foreach (char c in s.ToCharArray())
            {
                string temp = Ten2Hex((int)c);
                if (temp == "25") 
                    temp = "";
                result += "%" + temp;
            }
            return result;
        }



       


        
        /// <summary>  
        /// 十进制转成16进制  
        /// </summary>  
        /// <param name="ten"></param>  
        /// <returns></returns>  
        public static string Ten2Hex(int ten)
        {
            // Repeated division by 16 builds the digits from the least significant one. For 97:
            // 97/16 = 6 remainder 1 gives "1"; value 6 ends the loop and is prepended, giving
            // "61". Zero gives "0" from the first pass, and 256 gives "100".
            ulong value = (ulong)ten;
            ulong quotient;
            ulong remainder;
            string str = "";
            do
            {
                quotient = (ulong)Math.Floor((double)(value / 16u));
                remainder = value % 16;
                str = tenValue2Char(remainder) + str;
                value = quotient;

            } while (value >= 16);
            // A zero leading digit is skipped, so 15 gives "F" rather than "0F".
            if (value != 0)
                str = tenValue2Char(value) + str;
            return str;
        }
        /// <summary>
        /// 10进制数转换成16进制表示的字符串
        /// </summary>
        /// <param name="ten"></param>
        /// <returns></returns>
        public static string tenValue2Char(ulong ten)
        {
            // Maps a single digit from 0 to 15 to its uppercase hex character; any larger value
            // returns an empty string, though Ten2Hex only passes values below 16.
            switch (ten)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    return ten.ToString();
                case 10:
                    return "A";
                case 11:
                    return "B";
                case 12:
                    return "C";
                case 13:
                    return "D";
                case 14:
                    return "E";
                case 15:
                    return "F";
            }
            return "";
            
        }

        
    }
}
