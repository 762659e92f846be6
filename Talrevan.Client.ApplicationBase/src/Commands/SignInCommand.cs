/*
 * Shows the login form modally and returns true only when it closes with OK. Any other result
 * returns false.
 */
using System.Windows.Forms;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Core.AddIns.Codons;
namespace Talrevan.Client.ApplicationBase.Commands
{
	public class SignInCommand : AbstractCommand
	{
		public override bool Run()
		{
			using (LoginForm loginDialog = new LoginForm())
			{
				if (loginDialog.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
				return false;
			}
		}
	}  
}
