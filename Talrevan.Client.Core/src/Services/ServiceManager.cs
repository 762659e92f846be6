using System;
using System.Collections;

namespace Talrevan.Client.Core.Services
{
	/// <summary>
	/// Holds the services of the program; the core services are registered from the start.
	/// </summary>
	public class ServiceManager
	{
		static ServiceManager defaultServiceManager = new ServiceManager();

		ArrayList serviceList = new ArrayList();
		Hashtable servicesHashtable = new Hashtable();

		public static ServiceManager Services {
			get {
				return defaultServiceManager;
			}
		}

		ServiceManager()
		{
			AddService(new PropertyService());
			AddService(new StringParserService());
			AddService(new FileUtilityService());
			AddService(new MessageService());
			AddService(new ResourceService());
		}

		public void AddService(object service)
		{
			serviceList.Add(service);
		}

		/// <summary>
		/// The first registered service that is of the given type, or null.
		/// </summary>
		public object GetService(Type serviceType)
		{
			object service = servicesHashtable[serviceType];
			if (service == null) {
				foreach (object s in serviceList) {
					if (serviceType.IsInstanceOfType(s)) {
						servicesHashtable[serviceType] = service = s;
						break;
					}
				}
			}
			return service;
		}
	}
}
