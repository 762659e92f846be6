/*
 * Brings up the shared server data window content through its static Content member.
 */
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowServerDataViewContent: AbstractMenuCommand
	{
		public override bool Run()
		{
			ServerDataWorkbenchWindowContent.Content.ShowWorkbenchWindow();
			return true;
		}
	}  
}
