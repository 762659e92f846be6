/*
 * Looks up the company whose Guid is in Tag and opens a mailto address built from its email
 * through the shell.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Shell;
namespace Talrevan.Client.ApplicationBase.Commands {
	public class SendEmailToCompany : AbstractMenuCommand
	{
		public override bool Run()
		{
			Guid companyId = (Guid)Tag ;
			CompanyData companyData = Company.GetCompanyById(companyId);
			ShellExecute shell = new ShellExecute();
			// Only the first returned row is used; an empty result makes this index throw.
			shell.Path="mailto:" + companyData.Companys[0].EmailAddress;

			shell.Execute();
			return true;
		}
	}
}
