using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using System.Web.Configuration;

// The tests share static state (settings, services, the signed-in caller): one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Talrevan.Tests
{
	/// <summary>
	/// Sets an application setting for the code under test; the runner's own config holds none.
	/// </summary>
	public static class AppSettings
	{
		public static void Set(string key, string value)
		{
			// Under mono the web services client installs System.Web's configuration system when it
			// is first used, and that one hands out one cached collection: install it first.
			WebConfigurationManager.GetSection("appSettings");
			NameValueCollection settings = ConfigurationSettings.AppSettings;
			typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false, null);
			settings.Remove(key);
			if (value != null)
				settings[key] = value;
		}
	}
}
