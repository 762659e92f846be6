/*
 * Keeps named values in a hash table that round-trips through XML. Values read from XML stay as
 * raw strings or elements until GetProperty is called with a default. The default's type decides
 * the conversion, and the converted value then replaces the raw one in the table.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;

namespace Talrevan.Client.Core.Properties
{
	/// <summary>
	/// Named values; a value read back from XML takes the type of the default it is asked with.
	/// </summary>
	public class DefaultProperties : IXmlConvertable
	{
		protected Hashtable properties = new Hashtable();

		/// <summary>
		/// The value of key, or defaultValue when there is none.
		/// </summary>
		public object GetProperty(string key, object defaultValue)
		{
			// A missing key, or one stored as null, returns defaultValue.
			object val = properties[key];
			if (val == null) {
				return defaultValue;
			}
			// An element becomes a value through the default's own FromXmlElement. For example, a
			// WorkbenchMemento default turns a stored WindowState element into a memento.
			if (val is XmlElement && defaultValue is IXmlConvertable) {
				val = ((IXmlConvertable)defaultValue).FromXmlElement((XmlElement)val);
				properties[key] = val;
			} else if (val is string && defaultValue != null && !(defaultValue is string)) {
				// A string is converted by the default's type converter, so "True" with a default
				// of false yields the bool true. A null or string default leaves the string as it
				// was stored.
				val = TypeDescriptor.GetConverter(defaultValue.GetType()).ConvertFromInvariantString((string)val);
				properties[key] = val;
			}
			return val;
		}

		public bool GetProperty(string key, bool defaultValue)
		{
			// The default is boxed so the object overload does the lookup and conversion, and the
			// result is then cast to bool.
			return (bool)GetProperty(key, (object)defaultValue);
		}

		public void SetProperty(string key, object val)
		{
			properties[key] = val;
		}

		public object FromXmlElement(XmlElement element)
		{
			foreach (XmlElement property in element.ChildNodes) {
				if (property.Name == "XmlConvertableProperty") {
					// An XmlConvertableProperty keeps its first child element for GetProperty to
					// convert later. Other elements keep their value attribute as a string.
					properties[property.GetAttribute("key")] = property.FirstChild;
				} else {
					properties[property.GetAttribute("key")] = property.GetAttribute("value");
				}
			}
			return this;
		}

		public XmlElement ToXmlElement(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("Properties");
			foreach (DictionaryEntry entry in properties) {
				XmlElement property;
				if (entry.Value is IXmlConvertable) {
					property = doc.CreateElement("XmlConvertableProperty");
					property.AppendChild(((IXmlConvertable)entry.Value).ToXmlElement(doc));
				} else if (entry.Value is XmlElement) {
					property = doc.CreateElement("XmlConvertableProperty");
					property.AppendChild(doc.ImportNode((XmlElement)entry.Value, true));
				} else {
					property = doc.CreateElement("Property");
					// Other values are written as invariant strings by their type converter, which
					// is the form GetProperty converts back.
					property.SetAttribute("value", TypeDescriptor.GetConverter(entry.Value).ConvertToInvariantString(entry.Value));
				}
				property.SetAttribute("key", (string)entry.Key);
				element.AppendChild(property);
			}
			return element;
		}
	}
}
