/*
 * Fills a tab control with the pages that the AddIn tree builds for this dialog. LoadCompany gives
 * every page the company id, loads its content panel and clears its dirty flag. Print and
 * PrintPreview go to the first page whose content panel is an AbstractContentPagePanel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.UI.Controls.Tab;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 企业资料: a company on the tab pages the AddIn tree gives at
	/// /System/Dialog/CompanyDetailDialog/TabPages.
	/// </summary>
	public class CompanyDetailDialog : AbstractDialog
	{
		protected ShadowTabControl m_tabControl = new ShadowTabControl();

		public CompanyDetailDialog()
		{
			this.Text = "企业资料";
			this.ClientSize = new Size(560, 400);
			m_tabControl.Dock = DockStyle.Fill;
			// The pages are built once, with this dialog as owner, and every child item must be an
			// AbstractTabPage or the foreach cast throws.
			foreach (AbstractTabPage page in AddInTreeSingleton.AddInTree.GetTreeNode("/System/Dialog/CompanyDetailDialog/TabPages").BuildChildItems(this))
				m_tabControl.TabPages.Add(page);
			this.Controls.Add(m_tabControl);
		}

		public void LoadCompany(Guid companyId)
		{
			foreach (AbstractTabPage page in m_tabControl.TabPages)
			{
				page.EntityIdentity = companyId;
				page.ContentPanel.LoadData(companyId);
				// The flag is cleared after LoadData, so the load itself never leaves a page
				// marked dirty.
				page.IsDirty = false;
			}
		}

		/// <summary>
		/// The page that prints the company.
		/// </summary>
		protected AbstractContentPagePanel ContentPage
		{
			get
			{
				foreach (AbstractTabPage page in m_tabControl.TabPages)
					if (page.ContentPanel is AbstractContentPagePanel)
						return (AbstractContentPagePanel)page.ContentPanel;
				// With no such page the property is null, and Print and PrintPreview then throw;
				// they need at least one printing page.
				return null;
			}
		}

		public void Print()
		{
			ContentPage.Print();
		}

		public void PrintPreview()
		{
			ContentPage.PrintPreview();
		}
	}
}
