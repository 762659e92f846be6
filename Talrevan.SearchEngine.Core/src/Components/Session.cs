using System;
using System.Xml;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 会话: the page fetched first, which opens the site's session and holds the sign-in form.
    /// </summary>
    public class Session
    {
        protected string url = string.Empty;
        protected HttpMethod method = HttpMethod.GET;
        protected string encoding = "gb2312";

        public Session()
        {
        }

        public void Load(XmlNode node)
        {
            // url is required; method and encoding default to GET and gb2312.
            this.url = node.Attributes["url"].InnerText;
            if (node.Attributes["method"] != null)
                this.method = (HttpMethod)Enum.Parse(typeof(HttpMethod), node.Attributes["method"].InnerText, true);
            if (node.Attributes["encoding"] != null)
                this.encoding = node.Attributes["encoding"].InnerText;
        }

        public string Url
        {
            get
            {
                return this.url;
            }
        }

        public HttpMethod Method
        {
            get
            {
                return this.method;
            }
        }

        public string Encoding
        {
            get
            {
                return this.encoding;
            }
        }
    }
}
