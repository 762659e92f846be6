/*
 * Closes the workbench by casting it to the default workbench form, and always returns true.
 */
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class CloseApplication : AbstractMenuCommand
	{
		public override bool Run()
		{
			((Talrevan.Client.GuiBase.Gui.DefaultWorkbench)Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench).Close();

			return true;
		}
	}  
}
