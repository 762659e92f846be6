/*
 * Loads the company whose Guid is in Tag into a new detail dialog. The dialog opens modelessly,
 * owned by the form that holds the command's owner control.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.ApplicationBase.Gui.Components;
namespace Talrevan.Client.ApplicationBase.Commands {
	public class ShowCurrentCompany : AbstractMenuCommand
	{
		public override bool Run()
		{
			CompanyDetailDialog companyDetailDialog = new CompanyDetailDialog();
			// Owner must be a Control, or this cast throws.
			companyDetailDialog.Owner = ((Control)this.Owner).FindForm();
			Guid companyId = (Guid)Tag ;
			companyDetailDialog.LoadCompany(companyId);
			
			companyDetailDialog.Show();
			return true;
		}
	}
}
