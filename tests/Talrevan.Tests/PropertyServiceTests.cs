/*
 * Round-trips an int, a bool and an IXmlConvertable object through PropertyService.Save and a new
 * PropertyService. XDG_CONFIG_HOME points at an empty temporary folder, so the reload can only
 * find what this test saved.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

using Talrevan.Client.Core.Properties;
using Talrevan.Client.Core.Services;

namespace Talrevan.Tests
{
	public class PropertyServiceTests
	{
		/// <summary>
		/// Stores itself as a Memento element with a bounds attribute. FromXmlElement returns a new
		/// instance and does not fill this one.
		/// </summary>
		class Memento : IXmlConvertable
		{
			public string Bounds = "";

			public object FromXmlElement(XmlElement element)
			{
				Memento memento = new Memento();
				memento.Bounds = element.GetAttribute("bounds");
				return memento;
			}

			public XmlElement ToXmlElement(XmlDocument doc)
			{
				XmlElement element = doc.CreateElement("Memento");
				element.SetAttribute("bounds", Bounds);
				return element;
			}
		}

		[Fact]
		public void ValuesSurviveASaveAndAReload()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
			PropertyService properties = new PropertyService();
			// In an empty config folder, the supplied default 0 comes back.
			Assert.Equal(0, (int)properties.GetProperty("Counter", 0));
			Memento memento = new Memento();
			memento.Bounds = "10,20,300,400";
			properties.SetProperty("Counter", 299);
			properties.SetProperty("Filter", true);
			properties.SetProperty("Workbench", memento);
			properties.Save();

			PropertyService reloaded = new PropertyService();
			Assert.Equal(299, (int)reloaded.GetProperty("Counter", 0));
			Assert.True(reloaded.GetProperty("Filter", false));
			// A key that was never set returns the default passed in.
			Assert.False(reloaded.GetProperty("Missing", false));
			Assert.Equal("10,20,300,400", ((Memento)reloaded.GetProperty("Workbench", new Memento())).Bounds);
		}
	}
}
