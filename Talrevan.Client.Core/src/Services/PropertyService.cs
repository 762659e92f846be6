using System;
using System.IO;
using System.Xml;

using Talrevan.Client.Core.Properties;

namespace Talrevan.Client.Core.Services
{
	/// <summary>
	/// The program's properties, loaded from and saved to an XML file in the user's data folder.
	/// </summary>
	public class PropertyService : DefaultProperties
	{
		const string propertyFileName = "TalrevanProperties.xml";

		public PropertyService()
		{
			if (File.Exists(PropertyFilePath)) {
				XmlDocument doc = new XmlDocument();
				doc.Load(PropertyFilePath);
				FromXmlElement(doc.DocumentElement);
			}
		}

		/// <summary>
		/// e.g. ~/.config/Talrevan/TalrevanProperties.xml
		/// </summary>
		public string PropertyFilePath {
			get {
				string dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talrevan");
				return Path.Combine(dataDirectory, propertyFileName);
			}
		}

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(PropertyFilePath));
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(ToXmlElement(doc));
			doc.Save(PropertyFilePath);
		}
	}
}
