using System.Xml;
using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 查询结果: how the result pages of a query condition (same identity) are paged and which
    /// links on them lead to target pages.
    /// </summary>
    public class QueryResult
    {
        protected string identity = string.Empty;
        protected Navigate navigate = new Navigate();
        protected LinkCollection links = new LinkCollection();

        public QueryResult()
        {
        }

        public void Load(XmlNode node)
        {
            // identity and the navigate element are required. Only direct link children count,
            // since a link may hold sub links of its own.
            this.identity = node.Attributes["identity"].InnerText;
            this.navigate.Load(node.SelectSingleNode("navigate"));
            foreach (XmlNode childNode in node.SelectNodes("link"))
            {
                Link link = new Link();
                link.Load(childNode);
                this.links.Add(link);
            }
        }

        public string Identity
        {
            get
            {
                return this.identity;
            }
        }

        public Navigate Navigate
        {
            get
            {
                return this.navigate;
            }
        }

        public LinkCollection Links
        {
            get
            {
                return this.links;
            }
        }
    }
}
