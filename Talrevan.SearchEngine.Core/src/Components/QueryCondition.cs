using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Xml;
using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 查询条件: the search form of the site and its parameters. Next walks through every
    /// combination of the parameters' options and gives the query string of each.
    /// </summary>
    public class QueryCondition
    {
        protected string identity = string.Empty;
        protected string action = string.Empty;
        protected HttpMethod method = HttpMethod.GET;
        protected string encoding = "gb2312";
        protected ParameterCollection parameters = new ParameterCollection();
        /// <summary>
        /// False until Next gives the first combination after a Reset; true once all are given.
        /// </summary>
        protected bool started = false;
        protected bool finished = false;

        public QueryCondition()
        {
        }

        public void Load(XmlNode node)
        {
            // identity and action are required; method and encoding default to GET and gb2312.
            this.identity = node.Attributes["identity"].InnerText;
            this.action = node.Attributes["action"].InnerText;
            if (node.Attributes["method"] != null)
                this.method = (HttpMethod)Enum.Parse(typeof(HttpMethod), node.Attributes["method"].InnerText, true);
            if (node.Attributes["encoding"] != null)
                this.encoding = node.Attributes["encoding"].InnerText;
            foreach (XmlNode childNode in node.SelectNodes("parameter"))
            {
                Parameter parameter = new Parameter();
                parameter.Load(childNode);
                this.parameters.Add(parameter);
            }
        }

        public string Identity
        {
            get
            {
                return this.identity;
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

        public ParameterCollection Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// Starts the combinations again from the first.
        /// </summary>
        public void Reset()
        {
            this.started = false;
            this.finished = false;
        }

        /// <summary>
        /// The query string of the next combination, or null when all have been given. The last
        /// parameter that iterates changes fastest; a fixed option, IterateMode None or an Equal
        /// keeps a parameter still, and a "sub" parameter takes the options of its Relation's
        /// selected option.
        /// </summary>
        public string Next()
        {
            if (this.finished)
                return null;
            if (!this.started)
            {
                this.started = true;
                for (int i = 0; i < this.parameters.Count; i++)
                    Select(i, 0);
            }
            else
            {
                int i = this.parameters.Count - 1;
                for (; i >= 0; i--)
                {
                    Parameter parameter = this.parameters[i];
                    if (IsIterated(parameter) && parameter.SelectedIndex + 1 < parameter.Options.Count)
                        break;
                }
                if (i < 0)
                {
                    this.finished = true;
                    return null;
                }
                Select(i, this.parameters[i].SelectedIndex + 1);
                for (int j = i + 1; j < this.parameters.Count; j++)
                    Select(j, 0);
            }
            return QueryString();
        }

        protected bool IsIterated(Parameter parameter)
        {
            return parameter.IterateMode == IterateMode.OneByOne && parameter.FixedOption == null && parameter.Equal.Length == 0;
        }

        /// <summary>
        /// Selects an option of the parameter at position i, drawing a "sub" parameter's options
        /// first; an Equal parameter takes its value from the parameter it names instead.
        /// </summary>
        protected void Select(int i, int index)
        {
            Parameter parameter = this.parameters[i];
            if (parameter.Equal.Length > 0)
            {
                if (this.parameters.Contains(parameter.Equal))
                    parameter.SetEqual(this.parameters[parameter.Equal]);
                return;
            }
            if (parameter.Type == "sub" && this.parameters.Contains(parameter.Relation))
            {
                Option main = this.parameters[parameter.Relation].SelectedOption;
                parameter.Options.Clear();
                foreach (Option option in parameter.ConfigureOptions)
                    if (main != null && option.Main == main.Value)
                        parameter.Options.Add(option);
            }
            if (parameter.Options.Count > 0)
                parameter.SelectedIndex = index;
            else
                parameter.SelectedOption = parameter.FixedOption;
        }

        /// <summary>
        /// name=value of every parameter that is not ignored, the value encoded in the
        /// parameter's encoding and then put in its case.
        /// </summary>
        protected string QueryString()
        {
            StringBuilder query = new StringBuilder();
            foreach (Parameter parameter in this.parameters)
            {
                if (parameter.Ignore)
                    continue;
                string value = parameter.SelectedOption != null && parameter.Equal.Length == 0 ? parameter.SelectedOption.Value : parameter.Value;
                if (value == null)
                    value = string.Empty;
                if (parameter.Encoding.Length > 0)
                    value = HttpUtility.UrlEncode(value, System.Text.Encoding.GetEncoding(parameter.Encoding));
                if (parameter.CaseMode == CaseMode.Upper)
                    value = value.ToUpper();
                else if (parameter.CaseMode == CaseMode.Lower)
                    value = value.ToLower();
                if (query.Length > 0)
                    query.Append("&");
                query.Append(parameter.Name).Append("=").Append(value);
            }
            return query.ToString();
        }
    }
}
