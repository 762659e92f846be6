using System;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;



namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ViewCompanyWeb: AbstractMenuCommand
	{
		public override bool Run()
		{
			// The lookup must return at least one company, or index 0 throws. The web address goes
			// to the shell unchanged.
			Guid CompanyId = (Guid)Tag ;
			Talrevan.Business.Application.Entities.CompanyData companyData = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(CompanyId);
			Talrevan.Client.Shell.ShellExecute shell = new Talrevan.Client.Shell.ShellExecute();
			shell.Path=companyData.Companys[0].Web ;

			shell.Execute();
			return true;
		}
	}  
}
