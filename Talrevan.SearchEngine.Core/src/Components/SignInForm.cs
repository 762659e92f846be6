/*
 * Holds one sign-in form's settings, read from a single XML element. Load sets the required
 * action, copies each optional attribute over its default, and then appends a Parameter for each
 * parameter child. The properties are read-only, so Load is the only way the values change.
 * IsNeedValidateCode depends only on validateCodeUrl, and ValidateCodeField names the entry of
 * Parameters that the validate code dialog fills. Load never clears Parameters, so a second call
 * keeps the parameters of the first.
 */
using System;
using System.Xml;
using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 登录表单: where and how the sign-in is posted, with its parameters. A validate code, when
    /// the site asks for one, is read from the image at ValidateCodeUrl by the user and sent as
    /// the parameter ValidateCodeField.
    /// </summary>
    public class SignInForm
    {
        protected string action = string.Empty;
        protected HttpMethod method = HttpMethod.POST;
        protected string encoding = "gb2312";
        protected string formName = string.Empty;
        /// <summary>
        /// Kept as text and passed on as given; nothing checks that it holds a number.
        /// </summary>
        protected string formIndex = "0";
        protected string validateCodeUrl = string.Empty;
        protected string validateCodeField = string.Empty;
        protected ParameterCollection parameters = new ParameterCollection();

        public SignInForm()
        {
        }

        /// <summary>
        /// If action is missing, the indexer gives null and the call throws NullReferenceException
        /// before any field has changed.
        /// </summary>
        public void Load(XmlNode node)
        {
            // action is required; the rest keep their defaults when missing.
            this.action = node.Attributes["action"].InnerText;
            // Parsing ignores case, so "post" or "Post" both give HttpMethod.POST. A name that
            // HttpMethod lacks throws ArgumentException, and by then action is already set.
            if (node.Attributes["method"] != null)
                this.method = (HttpMethod)Enum.Parse(typeof(HttpMethod), node.Attributes["method"].InnerText, true);
            if (node.Attributes["encoding"] != null)
                this.encoding = node.Attributes["encoding"].InnerText;
            if (node.Attributes["formName"] != null)
                this.formName = node.Attributes["formName"].InnerText;
            if (node.Attributes["formIndex"] != null)
                this.formIndex = node.Attributes["formIndex"].InnerText;
            if (node.Attributes["validateCodeUrl"] != null)
                this.validateCodeUrl = node.Attributes["validateCodeUrl"].InnerText;
            if (node.Attributes["validateCodeField"] != null)
                this.validateCodeField = node.Attributes["validateCodeField"].InnerText;
            // The relative XPath "parameter" matches only direct children, which are added in
            // document order.
            foreach (XmlNode childNode in node.SelectNodes("parameter"))
            {
                Parameter parameter = new Parameter();
                parameter.Load(childNode);
                this.parameters.Add(parameter);
            }
        }

        public string Action
        {
            get
            {
                return this.action;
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

        /// <summary>
        /// This looks only at the URL. validateCodeField is not checked, so a URL with no field
        /// still reports true.
        /// </summary>
        public bool IsNeedValidateCode
        {
            get
            {
                return this.validateCodeUrl.Length > 0;
            }
        }

        public string ValidateCodeUrl
        {
            get
            {
                return this.validateCodeUrl;
            }
        }

        /// <summary>
        /// SignInDialog uses this value as the key into Parameters when it stores the code the user
        /// types.
        /// </summary>
        public string ValidateCodeField
        {
            get
            {
                return this.validateCodeField;
            }
        }

        public ParameterCollection Parameters
        {
            get
            {
                return this.parameters;
            }
        }
    }
}
