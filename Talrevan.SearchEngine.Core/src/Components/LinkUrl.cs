/*
 * Mutable holder for one request produced by Link.Load: a path, an HTTP method that defaults to
 * GET, post data, form name and form index strings, and an optional nested Link to follow next.
 * String members start empty rather than null until a caller assigns them, and SubLink stays null
 * unless a nested link element loaded.
 */
namespace Talrevan.SearchEngine.Core.Components
{
    public class LinkUrl
    {
        protected string path = string.Empty;
        protected HttpMethod method = HttpMethod.GET;
        protected string postData = string.Empty;
        protected string formName = string.Empty;
        /// <summary>
        /// Kept as text, exactly as read from the formIndex attribute; no conversion to a number
        /// happens here.
        /// </summary>
        protected string formIndex = "";
        protected Link subLink = null;

        public LinkUrl()
        {
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }
        public HttpMethod Method
        {
            get
            {
                return this.method;
            }
            set
            {
                this.method = value;
            }
        }
        public string PostData
        {
            get
            {
                return this.postData;
            }
            set
            {
                this.postData = value;
            }
        }
        public Link SubLink
        {
            get
            {
                return this.subLink;
            }
            set
            {
                this.subLink = value;
            }
        }
        public string FormName
        {
            get
            {
                return this.formName;
            }
            set
            {
                this.formName = value;
            }
        }
        public string FormIndex
        {
            get
            {
                return this.formIndex;
            }
            set
            {
                this.formIndex = value;
            }
        }
    }
}
