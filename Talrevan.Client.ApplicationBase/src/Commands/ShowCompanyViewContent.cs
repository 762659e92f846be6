/*
 * Brings up the shared company window content through its static Content member.
 */
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowCompanyViewContent: AbstractMenuCommand
	{
		public override bool Run()
		{
			CompanyWorkbenchWindowContent.Content.ShowWorkbenchWindow();
			return true;
		}
	}  
}
