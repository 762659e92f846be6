using System;
using System.Collections;
using System.Reflection;
using System.Xml;

using Talrevan.Client.Core.AddIns.Conditions;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// One element of an extension; its fields marked with XmlMemberAttribute come from the
	/// element's attributes.
	/// </summary>
	public abstract class AbstractCodon
	{
		[XmlMemberAttribute("id", IsRequired = true)]
		string id = null;

		[XmlMemberAttribute("class")]
		string className = null;

		AddIn addIn = null;

		public string ID {
			get {
				return id;
			}
		}

		public string Class {
			get {
				return className;
			}
		}

		public AddIn AddIn {
			get {
				return addIn;
			}
			set {
				addIn = value;
			}
		}

		/// <summary>
		/// Fills the marked fields of this codon and its bases; a missing required attribute is an
		/// error.
		/// </summary>
		public void ReadAttributes(XmlElement element)
		{
			for (Type type = GetType(); type != typeof(object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					XmlMemberAttributeAttribute member = (XmlMemberAttributeAttribute)Attribute.GetCustomAttribute(field, typeof(XmlMemberAttributeAttribute));
					if (member == null) {
						continue;
					}
					if (element.HasAttribute(member.Name)) {
						field.SetValue(this, Convert.ChangeType(element.GetAttribute(member.Name), field.FieldType));
					} else if (member.IsRequired) {
						throw new ArgumentException("Codon " + element.Name + " needs the attribute " + member.Name + " in " + addIn.FileName);
					}
				}
			}
		}

		public abstract object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action);

		public virtual object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
		{
			return BuildItem(owner, subItems, action);
		}
	}
}
