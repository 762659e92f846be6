using System.Xml;
using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 目标页面: how the fields of a company are read from a target page.
    /// </summary>
    public class TargetPage
    {
        protected string identity = string.Empty;
        protected string encoding = "gb2312";
        protected FieldCollection fields = new FieldCollection();

        public TargetPage()
        {
        }

        public void Load(XmlNode node)
        {
            // identity is required; the encoding stays gb2312 when the attribute is missing.
            this.identity = node.Attributes["identity"].InnerText;
            if (node.Attributes["encoding"] != null)
                this.encoding = node.Attributes["encoding"].InnerText;
            foreach (XmlNode childNode in node.SelectNodes("field"))
            {
                Field field = new Field();
                field.Load(childNode);
                this.fields.Add(field);
            }
        }

        public string Identity
        {
            get
            {
                return this.identity;
            }
        }

        public string Encoding
        {
            get
            {
                return this.encoding;
            }
        }

        public FieldCollection Fields
        {
            get
            {
                return this.fields;
            }
        }
    }
}
