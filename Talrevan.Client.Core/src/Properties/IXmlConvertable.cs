using System.Xml;

namespace Talrevan.Client.Core.Properties
{
	/// <summary>
	/// A value that the properties store as XML.
	/// </summary>
	public interface IXmlConvertable
	{
		/// <summary>
		/// Returns the value read from the element.
		/// </summary>
		object FromXmlElement(XmlElement element);

		XmlElement ToXmlElement(XmlDocument doc);
	}
}
