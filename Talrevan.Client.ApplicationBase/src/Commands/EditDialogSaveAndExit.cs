/*
 * Tells the currently open dialog to save and close; that dialog must be an edit dialog, or the
 * cast throws.
 */
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class EditDialogSaveAndExit : AbstractMenuCommand
	{
		public override bool Run()
		{
			((AbstractEditDialog)AbstractDialog.CurrentDialog).SaveAndExit();
			return true;
		}
	}
}
