/*
 * Describes a paged form submission read from XML: the action URL and HTTP method, the form name
 * and index, and the field that carries the page index. It also holds an encoding name, the
 * parameters to send, and paging settings such as a maximum page, a starting page and a page index
 * multiple. Load requires the action, pageIndexField, formName, formIndex and method attributes
 * and falls back to defaults for the rest.
 */
using System;
using System.Xml;

using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    public class Navigate
    {
        protected string action;
        protected HttpMethod method;
        protected string pageIndexField;
        protected string formName;
        protected string formIndex;
        protected string encoding;
        protected string maxPageExpression;
        protected ParameterCollection parameters;
        /// <summary>
        /// Stays 1 when maxPageIndex is missing or not an integer.
        /// </summary>
        protected int maxPageIndex = 1;
        protected int initializePageIndex = 1;
        protected string actionReplaceSource = string.Empty;
        protected string actionReplaceDestination = string.Empty;
        protected int pageIndexMultiple = 1;

        public Navigate()
        {
            // Default encoding name, replaced only when the node has an encoding attribute.
            this.encoding = "gb2312";
            this.parameters = new ParameterCollection();
        }

        public void Load(XmlNode node)
        {
            this.action = node.Attributes["action"].InnerText;

            try
            {
                this.encoding = node.Attributes["encoding"].InnerText;
            }
            catch {}

            // Every parameter element below the node is appended in document order; these are read
            // before the required form attributes, so a later failure leaves them in place.
            XmlNodeList childNodes = (node as XmlElement).GetElementsByTagName("parameter");
            foreach (XmlNode childNode in childNodes)
            {
                Parameter parameter = new Parameter();
                parameter.Load(childNode);
                this.parameters.Add(parameter);
            }

            // Required attributes: a missing one throws out of Load.
            this.pageIndexField = node.Attributes["pageIndexField"].InnerText;
            this.formName = node.Attributes["formName"].InnerText;
            this.formIndex = node.Attributes["formIndex"].InnerText;

            try
            {
                maxPageExpression = node.Attributes["maxPageExpression"].InnerText;
            }
            catch
            {
                // Reset explicitly, so reloading a node without the attribute clears an earlier
                // value; maxPageIndex instead keeps its old value.
                maxPageExpression = string.Empty;
            }

            try
            {
                this.maxPageIndex = int.Parse(node.Attributes["maxPageIndex"].InnerText);
            }
            catch
            {
            }

            try
            {
                this.InitializePageIndex = int.Parse(node.Attributes["initializePageIndex"].InnerText);
            }
            catch
            {
                // A failure resets the value to 1 rather than keeping an earlier one.
                InitializePageIndex = 1;
            }

            try
            {
                // Source and destination are read independently, so one can be set without the
                // other; both default to empty.
                this.actionReplaceSource = node.Attributes["actionReplaceSource"].InnerText;
            }
            catch 
            {
            }

            try
            {
                this.actionReplaceDestination = node.Attributes["actionReplaceDestination"].InnerText;
            }
            catch 
            {
            }

            try
            {
                // int.Parse accepts only whole numbers such as "10"; "2.5" or an empty string
                // throws, and the multiple keeps its previous value, which is 1 on a new object.
                this.pageIndexMultiple = int.Parse(node.Attributes["pageIndexMultiple"].InnerText);
            }
            catch
            {
            }


            // Parsed last and ignoring case; a missing attribute or unknown name throws only after
            // every other setting has already been assigned.
            this.method = (HttpMethod)Enum.Parse(typeof(HttpMethod), node.Attributes["method"].InnerText, true);
        }

        public string ActionReplaceSource
        {
            get
            {
                return actionReplaceSource;
            }
        }

        public string ActionReplaceDestination
        {
            get
            {
                return actionReplaceDestination;
            }
        }

        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        public string Encoding
        {
            get
            {
                return encoding;
            }
        }

        public string MaxPageExpression
        {
            get
            {
                return maxPageExpression;
            }
        }

        public int MaxPageIndex
        {
            get
            {
                return maxPageIndex;
            }
        }
        
        public int PageIndexMultiple
        {
            get
            {
                return pageIndexMultiple;
            }
        }

        public int InitializePageIndex
        {
            get
            {
                return initializePageIndex;
            }
            set
            {
                initializePageIndex = value;
            }
        }
        public string PageIndexField
        {
            get
            {
                return pageIndexField;
            }
        }

        public ParameterCollection Parameters
        {
            get
            {
                return parameters;
            }
        }
        public string FormName
        {
            get
            {
                return this.formName;
            }
        }

        public string FormIndex
        {
            get
            {
                return this.formIndex;
            }
        }

        public HttpMethod Method
        {
            get
            {
                return this.method;
            }
        }
    }
}
