/*
 * Shows the about dialog modally, disposes it once it closes, and always reports success.
 */
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class About : AbstractMenuCommand
	{
		public override bool Run()
		{
			using(AboutDialog aboutDialog = new AboutDialog())
			{
			
				aboutDialog.ShowDialog();
			}
			return true;
		}
	}  
}
