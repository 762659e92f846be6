/*
 * A brief content panel for company records, driven by a subject whose current item id names the
 * company. Delete asks the user to confirm, then removes that company and reloads the subject's
 * current page. Editing opens a modal dialog loaded with the same id.
 */
using System.Windows.Forms;

using Talrevan.Client.Base.Gui;
using Talrevan.Client.UI;
using Talrevan.Client.Pattern;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	public class CompanyBriefContentPanel:AbstractBriefContentPanel
	{
		public CompanyBriefContentPanel()
		{
		}

		public override void Delete()
		{
			if (((AbstractForm)this.FindForm ()).MessageService.AskQuestion ("确实要删除该客户资料吗？"))
			{
				// Deletes by the subject's current item id, then reloads the page so the list
				// reflects the removal.
				Company.DeleteCompanyById (m_subject.CurrentItemId);
				((PageableSubject)m_subject).GetCurrentPage ();
			}
		}
		protected override void EditCurrentItem ()
		{
			using(CompanyEditDialog companyEditDialog = new CompanyEditDialog())
			{
				companyEditDialog.LoadData (m_subject.CurrentItemId);
				companyEditDialog.ShowDialog (WorkbenchSingleton.Workbench as IWin32Window);
			}
		}
	}
}
