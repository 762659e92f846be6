/*
 * Shows the dialog returned by GroupSendEmailDialog.Instance modelessly, owned by the workbench
 * form.
 */
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowGroupSendEmailDialog : AbstractMenuCommand
	{
		public override bool Run()
		{
			GroupSendEmailDialog groupSendEmailDialog = GroupSendEmailDialog.Instance;
			groupSendEmailDialog.Owner = (Form)WorkbenchSingleton.Workbench;
			groupSendEmailDialog.Show();
			return true;
		}
	}  
}
