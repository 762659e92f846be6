using System;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// The XML element name under which a codon class is written in an .addin file.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CodonNameAttribute : Attribute
	{
		string name;

		public CodonNameAttribute(string name)
		{
			this.name = name;
		}

		public string Name {
			get {
				return name;
			}
		}
	}
}
