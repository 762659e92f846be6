using System;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Pattern;
namespace Talrevan.Client.ApplicationBase.Commands {
	public class DeleteCurrentCompany : AbstractMenuCommand
	{
		public override bool Run()
		{
			Guid CompanyId = (Guid)Tag ;
			Talrevan.Business.ServiceInterfaces.Company.DeleteCompanyById(CompanyId);
            // Reloads only when the command came from the main workbench window and its active
            // view supports IRefresh. Other forms are left alone.
            if (((System.Windows.Forms.Control)this.Owner).FindForm() == Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench && Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent is IRefresh)
            {
                ((IRefresh)(Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent)).Reload();
            }
			return true;
		}
	}
}
