/*
 * Opens the SMS dialog for one company. The Guid in Tag is looked up, the company's mobile number
 * rather than its Phone field is normalized into the dialog, and the dialog runs modal over the
 * workbench.
 */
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
			using(SMSDialog smsDialog = new SMSDialog())
			{
				// Tag must box a Guid, or the unboxing throws before the dialog is shown.
				Guid companyId = (Guid)Tag ;
				CompanyData companyData = Company.GetCompanyById(companyId);
				string phonestring = companyData.Companys[0].MobilePhone ?? string.Empty ;
				// Dashes and spaces are stripped, so "138-1234 5678" becomes "13812345678". A
				// company without a mobile number gets an empty one.
				smsDialog.phone = phonestring.Replace("-","").Replace(" ","") ;
				smsDialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
			}
			
			return true;
		}
	}  
}
