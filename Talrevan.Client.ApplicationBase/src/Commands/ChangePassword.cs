/*
 * Opens the change-password dialog modally with the workbench form as its owner, then disposes it.
 * It returns true whatever the dialog result is.
 */
using System.Windows.Forms;

using Talrevan.Business.Security;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ChangePassword : AbstractMenuCommand
	{
		public override bool Run()
		{
			using(ChangePasswordDialog changePasswordDialog = new ChangePasswordDialog())
			{
				// The cast requires the workbench object to be a Form.
				changePasswordDialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
			}
			return true;
		}
	}  
}
