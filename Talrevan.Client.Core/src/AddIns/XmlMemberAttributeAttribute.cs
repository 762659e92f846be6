using System;

namespace Talrevan.Client.Core.AddIns
{
	/// <summary>
	/// Marks a codon field that is filled from the XML attribute of the given name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class XmlMemberAttributeAttribute : Attribute
	{
		string name;
		bool isRequired = false;

		public XmlMemberAttributeAttribute(string name)
		{
			this.name = name;
		}

		public string Name {
			get {
				return name;
			}
		}

		public bool IsRequired {
			get {
				return isRequired;
			}
			set {
				isRequired = value;
			}
		}
	}
}
