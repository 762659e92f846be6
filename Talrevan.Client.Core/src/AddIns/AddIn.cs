using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Talrevan.Client.Core.AddIns
{
	/// <summary>
	/// One .addin file: the assemblies it imports (Runtime/Import) and its Extension elements.
	/// </summary>
	public class AddIn
	{
		string fileName;
		ArrayList runtimeLibraries = new ArrayList();
		ArrayList extensions = new ArrayList();

		public AddIn(string fileName)
		{
			this.fileName = fileName;
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
			foreach (XmlElement import in doc.DocumentElement.SelectNodes("Runtime/Import")) {
				runtimeLibraries.Add(Assembly.LoadFrom(Path.Combine(directory, import.GetAttribute("assembly"))));
			}
			foreach (XmlElement extension in doc.DocumentElement.SelectNodes("Extension")) {
				extensions.Add(extension);
			}
		}

		public string FileName {
			get {
				return fileName;
			}
		}

		public ArrayList RuntimeLibraries {
			get {
				return runtimeLibraries;
			}
		}

		public ArrayList Extensions {
			get {
				return extensions;
			}
		}

		/// <summary>
		/// Creates an instance of the named class from the assemblies this AddIn imports.
		/// </summary>
		public object CreateObject(string className)
		{
			foreach (Assembly assembly in runtimeLibraries) {
				object o = assembly.CreateInstance(className);
				if (o != null) {
					return o;
				}
			}
			throw new TypeLoadException("Class " + className + " not found in the assemblies of " + fileName);
		}
	}
}
