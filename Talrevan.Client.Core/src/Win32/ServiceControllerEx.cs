using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Talrevan.Client.Win32
{
	/// <summary>
	/// A Windows service with its startup type ("Automatic", "Manual", "Disabled").
	/// </summary>
	public class ServiceControllerEx : ServiceController
	{
		public ServiceControllerEx(string serviceName) : base(serviceName)
		{
		}

		public static bool IsExists(string serviceName)
		{
			foreach (ServiceController service in ServiceController.GetServices())
				if (service.ServiceName == serviceName)
					return true;
			return false;
		}

		/// <summary>
		/// Kept as the Start value of the service's registry key: 2, 3 or 4.
		/// </summary>
		public string StartupType {
			get {
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName)) {
					switch ((int)key.GetValue("Start", 3)) {
						case 2:
							return "Automatic";
						case 4:
							return "Disabled";
						default:
							return "Manual";
					}
				}
			}
			set {
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName, true)) {
					key.SetValue("Start", value == "Automatic" ? 2 : value == "Disabled" ? 4 : 3);
				}
			}
		}
	}
}
