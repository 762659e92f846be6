using System;
using System.Configuration;
using System.Reflection;

// The tests share static state (settings, services, the signed-in caller): one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Talrevan.Tests
{
	/// <summary>
	/// Sets an application setting for the code under test in mono's loaded configuration; the
	/// runner's own config holds none.
	/// </summary>
	public static class AppSettings
	{
		public static void Set(string key, string value)
		{
			ConfigurationManager.GetSection("appSettings");
			object system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
			Configuration configuration = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system, null);
			KeyValueConfigurationCollection settings = configuration.AppSettings.Settings;
			settings.Remove(key);
			if (value != null)
				settings.Add(key, value);
		}
	}
}
