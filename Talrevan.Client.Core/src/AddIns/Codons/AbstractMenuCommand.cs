using System;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// A command run from a menu item; Tag is the value the menu carries, e.g. a company id.
	/// </summary>
	public abstract class AbstractMenuCommand : AbstractCommand
	{
		object tag = null;

		public object Tag {
			get {
				return tag;
			}
			set {
				tag = value;
			}
		}
	}
}
