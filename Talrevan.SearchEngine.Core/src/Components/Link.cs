namespace Talrevan.SearchEngine.Core.Components
{
    using System;
    using Talrevan.SearchEngine.Core.Components.Collections;
    using System.Xml;

    /// <summary>
    /// A link definition: a target page id, an expression and one or more LinkUrl entries. Each
    /// entry may carry a nested Link, so links form a tree.
    /// </summary>
    public class Link
    {
        protected string pageId;
        protected string expression;
        protected string postData = string.Empty;
        protected HttpMethod method = HttpMethod.GET;
        protected Link subLink = null;
        protected LinkUrlCollection linkUrls = new LinkUrlCollection();

        public Link()
        {
        }

        public void Load(XmlNode node)
        {
            // pageId and the first expression descendant are required. A missing one throws.
            this.pageId = node.Attributes["pageId"].InnerText;
            XmlNode node2 = ((XmlElement) node).GetElementsByTagName("expression")[0];
            this.expression = node2.InnerText;
            // Only the link's own urls; those of a nested link belong to that link.
            XmlNodeList elementsByTagName = node.SelectNodes("urls");
            // Without urls elements, one LinkUrl is built from the first url descendant. That url
            // element is required, because reading its InnerText is not guarded.
            if (elementsByTagName.Count == 0)
            {
                LinkUrl item = new LinkUrl();
                XmlNode node3 = ((XmlElement) node).GetElementsByTagName("url")[0];
                try
                {
                    item.FormName = node3.Attributes["formName"].Value;
                }
                catch
                {
                }
                try
                {
                    item.FormIndex = node3.Attributes["formIndex"].Value;
                }
                catch
                {
                }
                item.Path = node3.InnerText;
                try
                {
                    XmlNode node4 = ((XmlElement) node).GetElementsByTagName("postData")[0];
                    // Each LinkUrl keeps its own post data and method, while the Link keeps those
                    // of the last url parsed successfully. A missing or invalid method leaves that
                    // LinkUrl at GET.
                    this.postData = node4.InnerText;
                    item.PostData = this.postData;
                }
                catch
                {
                }
                try
                {
                    XmlNode node5 = ((XmlElement) node).GetElementsByTagName("method")[0];
                    this.method = (HttpMethod) Enum.Parse(typeof(HttpMethod), node5.InnerText, true);
                    item.Method = this.method;
                }
                catch
                {
                }
                this.linkUrls.Add(item);
                return;
            }
            // Each urls element yields one LinkUrl from its first url descendant, so each needs a
            // url element.
            foreach (XmlNode node6 in elementsByTagName)
            {
                LinkUrl url2 = new LinkUrl();
                XmlNode node7 = ((XmlElement) node6).GetElementsByTagName("url")[0];
                try
                {
                    url2.FormName = node7.Attributes["formName"].Value;
                }
                catch
                {
                }
                try
                {
                    url2.FormIndex = node7.Attributes["formIndex"].Value;
                }
                catch
                {
                }
                url2.Path = node7.InnerText;
                try
                {
                    XmlNode node8 = node6.SelectSingleNode("postData");
                    this.postData = node8.InnerText;
                    url2.PostData = this.postData;
                }
                catch
                {
                }
                try
                {
                    XmlNode node9 = node6.SelectSingleNode("method");
                    this.method = (HttpMethod) Enum.Parse(typeof(HttpMethod), node9.InnerText, true);
                    url2.Method = this.method;
                }
                catch
                {
                }
                try
                {
                    XmlNode node10 = ((XmlElement) node6).GetElementsByTagName("link")[0];
                    // The XmlNodeList indexer returns null when out of range, so no link element
                    // means no sub link. The search covers all descendants, and the first in
                    // document order wins.
                    if (node10 != null)
                    {
                        Link link = new Link();
                        link.Load(node10);
                        url2.SubLink = link;
                    }
                }
                catch
                {
                }
                this.linkUrls.Add(url2);
            }
        }

        public LinkUrlCollection LinkUrls
        {
            get
            {
                return this.linkUrls;
            }
        }
        public string PostData
        {
            get
            {
                return this.postData;
            }
        }
        public HttpMethod Method
        {
            get
            {
                return this.method;
            }
        }

        public string Expression
        {
            get
            {
                return this.expression;
            }
        }
        public string PageId
        {
            get
            {
                return this.pageId;
            }
            set
            {
                this.pageId = value;
            }
        }
    }
}
