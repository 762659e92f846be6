/*
 * Shows the search window only when the user settings report online. Offline, it shows nothing and
 * returns false.
 */
using Talrevan.Business.Security;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowSearchViewContent: AbstractMenuCommand
	{
		public override bool Run()
		{
			if (UserSettings.Instance.IsOnline)
			{
				SearchWorkbenchWindowContent.Content.ShowWorkbenchWindow();
				return true;
			}
			else
			{
				return false;
			}
		}
	}  
}
