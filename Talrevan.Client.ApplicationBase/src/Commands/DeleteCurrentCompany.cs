/*
 * Deletes the company whose Guid is in Tag, then reloads the active view when that view supports
 * refreshing.
 */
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
			// Tag must hold a boxed Guid; null or any other type throws before anything is
			// deleted.
			Guid companyId = (Guid)Tag ;
			Company.DeleteCompanyById(companyId);
            // If the owner sits in another window, the delete still happens but no view reloads.
            if (((System.Windows.Forms.Control)this.Owner).FindForm() == WorkbenchSingleton.Workbench && WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent is IRefresh)
            {
                ((IRefresh)(WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent)).Reload();
            }
			return true;
		}
	}
}
