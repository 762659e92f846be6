/*
 * Describes a named field read from an XML element: a required name, optional value and equal
 * attributes, and the Erase and Tag elements beneath it. Each of those elements is loaded by its
 * own Load and appended to collections created with the object, so calling Load twice appends
 * rather than replaces.
 */
using System.Xml;
using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    public class Field
    {
        protected string name = string.Empty;
        protected string _value = string.Empty;
        protected string equal = string.Empty;
        protected TagCollection tags = new TagCollection();
        protected EraseCollection erases = new EraseCollection();

        public Field()
        {
        }

        public void Load(XmlNode node)
        {
            // The name attribute is required: if it is missing, Load throws before any optional
            // part is read.
            this.name = node.Attributes["name"].InnerText;

            try
            {
                this._value = node.Attributes["value"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.equal = node.Attributes["equal"].InnerText;
            }
            catch
            {
            }

            try
            {
                // GetElementsByTagName searches every descendant, not only direct children;
                // because one try wraps the loop, a failure in one Erase stops the rest from being
                // added.
                XmlNodeList nodeList = (node as XmlElement).GetElementsByTagName("Erase");
                foreach (XmlNode xn in nodeList)
                {
                    Erase erase = new Erase();
                    erase.Load(xn);
                    this.Erases.Add(erase);
                }
            }
            catch {}

            // Unlike the Erase loop this is unguarded, so an exception from Tag.Load, or a node
            // that is not an XmlElement, leaves Load.
            XmlNodeList childNodes = (node as XmlElement).GetElementsByTagName("Tag");
            foreach (XmlNode childNode in childNodes)
            {
                Tag tag = new Tag();
                tag.Load(childNode);
                this.tags.Add(tag);
            }

        }


        public EraseCollection Erases
        {
            get
            {
                return this.erases;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Equal
        {
            get
            {
                return this.equal;
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }
        }

        public TagCollection Tags
        {
            get
            {
                return this.tags;
            }
        }
    }
}
