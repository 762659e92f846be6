using System;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;


namespace Talrevan.Client.ApplicationBase.Commands
{
	public class SendSMS : AbstractMenuCommand
	{
		public override bool Run()
		{
			using(Talrevan.Client.ApplicationBase.Gui.Dialogs.SMSDialog aboutDialog = new Talrevan.Client.ApplicationBase.Gui.Dialogs.SMSDialog())
			{
				Guid CompanyId = (Guid)Tag ;
				CompanyData companyData = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(CompanyId);
				string phonestring = companyData.Companys[0].MobilePhone ?? string.Empty ;
				// Dashes and spaces are stripped, so "138-1234 5678" becomes "13812345678". A
				// company without a mobile number gets an empty one.
				aboutDialog.phone = phonestring.Replace("-","").Replace(" ","") ;
				aboutDialog.ShowDialog((Form)(Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench));
			}
			
			return true;
		}
	}  
}
