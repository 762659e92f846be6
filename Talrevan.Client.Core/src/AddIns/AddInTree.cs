using System;
using System.Collections;
using System.Reflection;
using System.Xml;

using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.Core.AddIns
{
	/// <summary>
	/// The tree of codons built from the extensions of the loaded AddIns, one node a path.
	/// </summary>
	public class AddInTree
	{
		Hashtable nodes = new Hashtable();
		Hashtable codonTypes = new Hashtable();

		public AddInTree()
		{
			AddCodonTypes(typeof(AddInTree).Assembly);
		}

		/// <summary>
		/// Returns the node at the given path, e.g. "/Workspace/Autostart".
		/// </summary>
		public AddInTreeNode GetTreeNode(string path)
		{
			AddInTreeNode node = (AddInTreeNode)nodes[path.TrimEnd('/')];
			if (node == null) {
				throw new ArgumentException("AddIn tree path not found: " + path);
			}
			return node;
		}

		/// <summary>
		/// Adds the codons of every extension of the AddIn, creating the codon classes that the
		/// AddIn's own assemblies declare too.
		/// </summary>
		public void InsertAddIn(AddIn addIn)
		{
			foreach (Assembly assembly in addIn.RuntimeLibraries) {
				AddCodonTypes(assembly);
			}
			foreach (XmlElement extension in addIn.Extensions) {
				AddCodons(addIn, extension.GetAttribute("path").TrimEnd('/'), extension);
			}
		}

		void AddCodonTypes(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes()) {
				CodonNameAttribute[] names = (CodonNameAttribute[])type.GetCustomAttributes(typeof(CodonNameAttribute), false);
				if (names.Length > 0 && type.IsSubclassOf(typeof(AbstractCodon))) {
					codonTypes[names[0].Name] = type;
				}
			}
		}

		void AddCodons(AddIn addIn, string path, XmlElement parent)
		{
			AddInTreeNode node = (AddInTreeNode)nodes[path];
			if (node == null) {
				node = new AddInTreeNode(this, path);
				nodes[path] = node;
			}
			foreach (XmlNode child in parent.ChildNodes) {
				XmlElement element = child as XmlElement;
				if (element == null) {
					continue;
				}
				Type codonType = (Type)codonTypes[element.Name];
				if (codonType == null) {
					throw new ArgumentException("Unknown codon " + element.Name + " in " + addIn.FileName);
				}
				AbstractCodon codon = (AbstractCodon)Activator.CreateInstance(codonType);
				codon.AddIn = addIn;
				codon.ReadAttributes(element);
				node.Codons.Add(codon);
				if (element.HasChildNodes) {
					AddCodons(addIn, path + "/" + codon.ID, element);
				}
			}
		}

		internal AddInTreeNode GetChildNode(string path)
		{
			return (AddInTreeNode)nodes[path];
		}
	}
}
