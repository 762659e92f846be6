/*
 * Describes one request for a target page. Callers fill in every field through the setters.
 * GetHashCode joins only the path, the method and the post data, so PageId, SubLink, FormName and
 * FormIndex have no effect on it. Equals is not overridden, so two instances with equal hashes
 * still compare unequal, by reference.
 */
using System;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 目标页面URL: one request for a target page. Two URLs with the same path, method and post
    /// data hash alike, which VisitedTargetUrlQueue relies on.
    /// </summary>
    public class TargetUrl
    {
        protected string path = string.Empty;
        protected HttpMethod method = HttpMethod.GET;
        protected string postData = string.Empty;
        protected string pageId = string.Empty;
        protected Link subLink = null;
        protected string formName = string.Empty;
        /// <summary>
        /// Starts empty, unlike SignInForm, whose form index defaults to "0".
        /// </summary>
        protected string formIndex = string.Empty;

        public TargetUrl()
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

        /// <summary>
        /// 目标页面标识
        /// </summary>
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

        /// <summary>
        /// The enum prints as its name. For example, path "/list.asp", GET and no post data hash
        /// the string "/list.asp|GET|".
        /// </summary>
        public override int GetHashCode()
        {
            return (this.path + "|" + this.method + "|" + this.postData).GetHashCode();
        }
    }
}
