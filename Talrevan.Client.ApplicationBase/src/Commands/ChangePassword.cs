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
			// Modal over the workbench. The using block disposes the dialog once it closes,
			// whatever the result.
			using(Talrevan.Client.ApplicationBase.Gui.Dialogs.ChangePasswordDialog changePasswordDialog = new Talrevan.Client.ApplicationBase.Gui.Dialogs.ChangePasswordDialog())
			{
				changePasswordDialog.ShowDialog((Form)(Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench));
			}
			return true;
		}
	}  
}
