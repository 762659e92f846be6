using System;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Shell;
namespace Talrevan.Client.ApplicationBase.Commands {
	public class SendEmailToCompany : AbstractMenuCommand
	{
		public override bool Run()
		{
			Guid CompanyId = (Guid)Tag ;
			Talrevan.Business.Application.Entities.CompanyData companyData = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(CompanyId);
			ShellExecute shell = new ShellExecute();
			shell.Path="mailto:" + companyData.Companys[0].EmailAddress;

			shell.Execute();
			return true;
		}
	}
}
