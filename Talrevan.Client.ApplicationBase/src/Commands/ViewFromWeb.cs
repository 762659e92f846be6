/*
 * Holds commands for the company list: navigating from the list and five printing commands. All
 * printing commands share one counter in the property service under
 * Talrevan.Client.ApplicationBase.PrinterCounter, capped at 300. When a print would pass the cap,
 * a message box appears, nothing prints, and the command still returns true. Single-company
 * commands add one per run, and the batch command adds the number of checked items. The counter is
 * stored before printing starts, so a print that fails or is cancelled still counts.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ViewFromWeb : AbstractMenuCommand
	{
		public override bool Run()
		{
			// Owner must be a CompanyListView, or this cast throws.
			CompanyListView dataview = (CompanyListView)Owner;
			dataview.Navigate();
			return true;
		}
	}

	public class PrintAllCheckedCompany : AbstractMenuCommand
	{
		public override bool Run()
		{
			CompanyListView dataview = (CompanyListView)Owner;
			PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			int countvalue = (int) properties.GetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",0);
			// Each checked company counts one print; none prints when they would pass 300.
			if (countvalue+dataview.CheckedItems.Count>300)
			{
				MessageBox.Show("体验版用户最多只能打印300条信息！");
				return true;
			}
			// Example: with a counter of 290 and 10 checked items the total is 300, which is
			// allowed and fills the cap; with 11 checked, the whole batch is refused.
			properties.SetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",countvalue+dataview.CheckedItems.Count);
			dataview.PrintAllCheckedCompany() ;
			return true;
		}
	}

	public class PrintCurrentCompany: AbstractMenuCommand
	{
		public override bool Run()
		{
			PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			// Every print command shares this counter, so every print path draws from one
			// count. An unset counter reads as 0.
			int countvalue = (int) properties.GetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",0);
			// The 300th print is the last one allowed: at 299 this run prints and stores 300, and
			// at 300 it is refused.
			if (countvalue>=300)
			{
				MessageBox.Show("体验版用户最多只能打印300条信息！");
				return true;
			}
			countvalue=countvalue+1;
			properties.SetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",countvalue);
			// The dialog is loaded and printed without being shown, then disposed right after.
			CompanyDetailDialog companyDetailDialog = new CompanyDetailDialog();
			companyDetailDialog.Owner = ((Control)Owner).FindForm();
			Guid companyId = (Guid)Tag ;
			companyDetailDialog.LoadCompany(companyId);
			companyDetailDialog.Print();
			companyDetailDialog.Dispose();
			return true;
		}
	}

	public class PrintPreviewCurrentCompany: AbstractMenuCommand
	{
		public override bool Run()
		{
			PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			int countvalue = (int) properties.GetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",0);
			if (countvalue>=300)
			{
				MessageBox.Show("体验版用户最多只能打印300条信息！");
				return true;
			}
			countvalue=countvalue+1;
			properties.SetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",countvalue);
			CompanyDetailDialog companyDetailDialog = new CompanyDetailDialog();
			companyDetailDialog.Owner = ((Control)Owner).FindForm();
			Guid companyId = (Guid)Tag ;
			companyDetailDialog.LoadCompany(companyId);
			// Unlike PrintCurrentCompany, the dialog is shown before the preview and is left open,
			// not disposed here.
			companyDetailDialog.Show();
			companyDetailDialog.PrintPreview();
			return true;
		}
	}

	public class PrintCurrentCompanyInDialog: AbstractMenuCommand
	{
		public override bool Run()
		{
			// Only a company content page panel owner prints and counts; any other owner leaves
			// the counter alone and still returns true.
			if (Owner is Talrevan.Client.ApplicationBase.Gui.Controls.Panel.CompanyContentPagePanel) 
			{
				PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
				int countvalue = (int) properties.GetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",0);
				if (countvalue>=300)
				{
					MessageBox.Show("体验版用户最多只能打印300条信息！");
					return true;
				}
				countvalue=countvalue+1;
				properties.SetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",countvalue);
				((Talrevan.Client.ApplicationBase.Gui.Controls.Panel.CompanyContentPagePanel)Owner).Print();
			}
			return true;
		}
	}


	public class PrintPreviewCurrentCompanyInDialog: AbstractMenuCommand
	{
		public override bool Run()
		{
			// Same owner check as the in-dialog print, but the panel previews; each preview still
			// adds one to the shared count.
			if (Owner is Talrevan.Client.ApplicationBase.Gui.Controls.Panel.CompanyContentPagePanel) 
			{
				PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
				int countvalue = (int) properties.GetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",0);
				if (countvalue>=300)
				{
					MessageBox.Show("体验版用户最多只能打印300条信息！");
					return true;
				}
				countvalue=countvalue+1;
				properties.SetProperty ("Talrevan.Client.ApplicationBase.PrinterCounter",countvalue);
				((Talrevan.Client.ApplicationBase.Gui.Controls.Panel.CompanyContentPagePanel)Owner).PrintPreview();
			}
			return true;
		}
	}

}
