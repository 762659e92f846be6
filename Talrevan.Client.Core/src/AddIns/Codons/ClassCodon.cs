using System;
using System.Collections;

using Talrevan.Client.Core.AddIns.Conditions;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// Creates an instance of the class it names.
	/// </summary>
	[CodonName("Class")]
	public class ClassCodon : AbstractCodon
	{
		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			return AddIn.CreateObject(Class);
		}
	}
}
