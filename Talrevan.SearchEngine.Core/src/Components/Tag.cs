using System.Xml;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 标签: a regular expression (the element text) whose group Index is taken from each match;
    /// several matches are joined with Join.
    /// </summary>
    public class Tag
    {
        protected string expression = string.Empty;
        protected int index = 0;
        protected string join = string.Empty;

        public Tag()
        {
        }

        public void Load(XmlNode node)
        {
            this.expression = node.InnerText;
            if (node.Attributes["index"] != null)
                this.index = int.Parse(node.Attributes["index"].InnerText);
            if (node.Attributes["join"] != null)
                this.join = node.Attributes["join"].InnerText;
        }

        public string Expression
        {
            get
            {
                return this.expression;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
        }

        public string Join
        {
            get
            {
                return this.join;
            }
        }
    }
}
