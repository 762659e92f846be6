using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Shell;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.ListView
{
	/// <summary>
	/// 企业列表: the companies of a CompanySubject's page. Its context menu is the AddIn tree's
	/// /System/ContextMenu/CompanyListView, run with the list as owner and the selected company's
	/// id as tag; a double click shows the company.
	/// </summary>
	public class CompanyListView : AbstractObserverCustomizeListView
	{
		public CompanyListView()
		{
			m_tableName = "Companys";
			this.CheckBoxes = true;
			this.ContextMenuStrip = new ContextMenuStrip();
			this.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenu_Opening);
			this.DoubleClick += new EventHandler(CompanyListView_DoubleClick);
		}

		/// <summary>
		/// The selected company's row, or null.
		/// </summary>
		protected DataRowView SelectedCompany
		{
			get { return this.SelectedItems.Count == 0 ? null : (DataRowView)this.SelectedItems[0].Tag; }
		}

		private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.ContextMenuStrip.Items.Clear();
			if (SelectedCompany == null)
			{
				e.Cancel = true;
				return;
			}
			foreach (ToolStripItem item in AddInTreeSingleton.AddInTree.GetTreeNode("/System/ContextMenu/CompanyListView").BuildChildItems(this, SelectedCompany["CompanyId"]))
				this.ContextMenuStrip.Items.Add(item);
			e.Cancel = false;
		}

		private void CompanyListView_DoubleClick(object sender, EventArgs e)
		{
			if (SelectedCompany == null)
				return;
			ShowCurrentCompany command = new ShowCurrentCompany();
			command.Owner = this;
			command.Tag = SelectedCompany["CompanyId"];
			command.Run();
		}

		/// <summary>
		/// Opens the page the selected company was harvested from.
		/// </summary>
		public void Navigate()
		{
			if (SelectedCompany == null)
				return;
			ShellExecute shell = new ShellExecute();
			shell.Path = SelectedCompany["Url"].ToString();
			shell.Execute();
		}

		/// <summary>
		/// Prints the name and contacts of every checked company.
		/// </summary>
		public void PrintAllCheckedCompany()
		{
			ArrayList lines = new ArrayList();
			foreach (ListViewItem item in this.CheckedItems)
			{
				DataRowView company = (DataRowView)item.Tag;
				lines.Add(company["FullName"].ToString());
				lines.Add(string.Format("    联系人：{0}  电话：{1}  手机：{2}  传真：{3}", company["Person"], company["Phone"], company["MobilePhone"], company["Fax"]));
				lines.Add(string.Format("    地址：{0}  邮箱：{1}", company["Address"], company["EmailAddress"]));
			}
			int next = 0;
			PrintDocument document = new PrintDocument();
			document.BeginPrint += delegate(object sender, PrintEventArgs e) { next = 0; };
			document.PrintPage += delegate(object sender, PrintPageEventArgs e) {
				float y = e.MarginBounds.Top;
				float lineHeight = this.Font.GetHeight(e.Graphics) + 4;
				while (next < lines.Count && y + lineHeight < e.MarginBounds.Bottom)
				{
					e.Graphics.DrawString((string)lines[next++], this.Font, Brushes.Black, e.MarginBounds.Left, y);
					y += lineHeight;
				}
				e.HasMorePages = next < lines.Count;
			};
			document.Print();
		}
	}
}
