using System;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// A command run from the AddIn tree; Run returns false to stop the commands after it.
	/// </summary>
	public abstract class AbstractCommand
	{
		object owner = null;

		/// <summary>
		/// The object the command acts on, e.g. the control whose menu ran it.
		/// </summary>
		public virtual object Owner {
			get {
				return owner;
			}
			set {
				owner = value;
			}
		}

		public abstract bool Run();
	}
}
