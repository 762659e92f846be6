/*
 * Holds one erase rule read from XML: the node's text as Value plus optional expression and
 * replacement attributes, all exposed read-only.
 */
using System;
using System.Xml;

namespace Talrevan.SearchEngine.Core.Components
{
    public class Erase
    {
        protected string expression = string.Empty;
        protected string replacement = string.Empty;
        protected string _value = string.Empty;

        public Erase()
        {
        }

        /// <summary>
        /// A node with no attribute collection fails into the same catches as a missing attribute.
        /// </summary>
        public void Load(XmlNode node)
        {
            try
            {
                // &nbsp; entities become plain spaces in the value.
                _value = node.InnerText.Replace("&nbsp;", " ");
            }
            catch {}

            // Each read has its own try, so a missing attribute (the indexer yields null, then
            // InnerText throws) leaves only that field unchanged, which is string.Empty on a new
            // object.
            try
            {
                this.expression = node.Attributes["expression"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.replacement = node.Attributes["replacement"].InnerText;
            }
            catch
            {
            }
        }

        public string Expression
        {
            get
            {
                return this.expression;
            }
        }

        public string Replacement
        {
            get
            {
                return this.replacement;
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }
        }
    }
}
