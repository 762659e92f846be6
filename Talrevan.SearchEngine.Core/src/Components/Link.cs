/*
 * Describes a link to follow from a page: a page id, an expression, and one or more LinkUrl
 * requests, each possibly carrying a nested Link. Load accepts two layouts. Without direct urls
 * children it builds a single LinkUrl from the first url, postData and method elements found
 * anywhere under the node. Otherwise it builds one LinkUrl per urls child and loads any link
 * element inside that child recursively. The Link-level PostData and Method end up holding the
 * last values read.
 */
namespace Talrevan.SearchEngine.Core.Components
{
    using System;
    using Talrevan.SearchEngine.Core.Components.Collections;
    using System.Xml;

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
            // pageId is required; a missing attribute throws out of Load.
            this.pageId = node.Attributes["pageId"].InnerText;
            // Takes the first expression element in document order, which can belong to a nested
            // link if that comes first; with none, the indexer returns null and the next line
            // throws.
            XmlNode expressionNode = ((XmlElement) node).GetElementsByTagName("expression")[0];
            this.expression = expressionNode.InnerText;
            // Only the link's own urls; those of a nested link belong to that link.
            XmlNodeList urlsNodes = node.SelectNodes("urls");
            if (urlsNodes.Count == 0)
            {
                LinkUrl item = new LinkUrl();
                XmlNode urlNode = ((XmlElement) node).GetElementsByTagName("url")[0];
                try
                {
                    item.FormName = urlNode.Attributes["formName"].Value;
                }
                catch
                {
                }
                try
                {
                    item.FormIndex = urlNode.Attributes["formIndex"].Value;
                }
                catch
                {
                }
                // Assigned outside any try: a missing url element is tolerated by the attribute
                // reads above but throws here, and no LinkUrl is added.
                item.Path = urlNode.InnerText;
                try
                {
                    XmlNode postDataNode = ((XmlElement) node).GetElementsByTagName("postData")[0];
                    this.postData = postDataNode.InnerText;
                    item.PostData = this.postData;
                }
                catch
                {
                }
                try
                {
                    XmlNode methodNode = ((XmlElement) node).GetElementsByTagName("method")[0];
                    // Parsing ignores case, so "get" maps to HttpMethod.GET; a missing element or
                    // unknown name is caught and the GET default stays.
                    this.method = (HttpMethod) Enum.Parse(typeof(HttpMethod), methodNode.InnerText, true);
                    item.Method = this.method;
                }
                catch
                {
                }
                this.linkUrls.Add(item);
                return;
            }
            foreach (XmlNode urlsNode in urlsNodes)
            {
                LinkUrl linkUrl = new LinkUrl();
                XmlNode urlNode = ((XmlElement) urlsNode).GetElementsByTagName("url")[0];
                try
                {
                    linkUrl.FormName = urlNode.Attributes["formName"].Value;
                }
                catch
                {
                }
                try
                {
                    linkUrl.FormIndex = urlNode.Attributes["formIndex"].Value;
                }
                catch
                {
                }
                // Throws when this urls entry has no url element, leaving the entries already
                // added in place.
                linkUrl.Path = urlNode.InnerText;
                try
                {
                    // SelectSingleNode reads only a direct child of this urls element, so postData
                    // or method of a nested link is not picked up; each value found overwrites the
                    // Link-level field.
                    XmlNode postDataNode = urlsNode.SelectSingleNode("postData");
                    this.postData = postDataNode.InnerText;
                    linkUrl.PostData = this.postData;
                }
                catch
                {
                }
                try
                {
                    XmlNode methodNode = urlsNode.SelectSingleNode("method");
                    this.method = (HttpMethod) Enum.Parse(typeof(HttpMethod), methodNode.InnerText, true);
                    linkUrl.Method = this.method;
                }
                catch
                {
                }
                try
                {
                    // A nested link is loaded under these same rules; any failure inside it is
                    // swallowed, and this LinkUrl is added without a SubLink.
                    XmlNode linkNode = ((XmlElement) urlsNode).GetElementsByTagName("link")[0];
                    if (linkNode != null)
                    {
                        Link link = new Link();
                        link.Load(linkNode);
                        linkUrl.SubLink = link;
                    }
                }
                catch
                {
                }
                this.linkUrls.Add(linkUrl);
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
