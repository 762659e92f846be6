/*
 * Chooses the first window at startup: the search window when the user is online, otherwise the
 * company window. It always returns true.
 */
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowStartViewContent: AbstractMenuCommand
	{
		public override bool Run()
		{
            if (Talrevan.Business.Security.UserSettings.Instance.IsOnline)
            {
                SearchWorkbenchWindowContent.Content.ShowWorkbenchWindow();
            }
            else
            {
                CompanyWorkbenchWindowContent.Content.ShowWorkbenchWindow();
            }
			return true;
		}
	}  
}
