/*
 * Opens the phone-call dialog for one company. The Guid in Tag is looked up, the company's phone
 * number is normalized into the dialog, and the dialog runs modal over the workbench.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;



namespace Talrevan.Client.ApplicationBase.Commands {
	public class PhoneCall : AbstractMenuCommand
	{
		public override bool Run()
		{
			using(PhoneCallDialog phoneCallDialog = new PhoneCallDialog())
			{
				// Tag must box a Guid, or the unboxing throws before anything is shown.
				Guid companyId = (Guid)Tag ;
				CompanyData companyData = Company.GetCompanyById(companyId);
				string phonestring = companyData.Companys[0].Phone ?? string.Empty ;
				// Dashes and spaces are stripped, so "010-1234 5678" becomes "01012345678". A
				// company without a phone gets an empty number.
				phoneCallDialog.phone = phonestring.Replace("-","").Replace(" ","") ;
				phoneCallDialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
			}
			
			return true;
		}
	}
}
