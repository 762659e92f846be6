/*
 * Looks up the company whose Guid is in Tag and opens its Web field through the shell. Only the
 * first returned row is used, so an empty result makes the index throw.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Shell;



namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ViewCompanyWeb: AbstractMenuCommand
	{
		public override bool Run()
		{
			Guid companyId = (Guid)Tag ;
			CompanyData companyData = Company.GetCompanyById(companyId);
			ShellExecute shell = new ShellExecute();
			shell.Path=companyData.Companys[0].Web ;

			shell.Execute();
			return true;
		}
	}  
}
