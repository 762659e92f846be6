/*
 * Lets the user pick a search engine built from the AddIn tree's /Workspace/SearchEngines node,
 * shows the query panel of the host that the engine's codon creates, and lists harvested companies
 * with progress text. Changing the choice stops a running engine, creates a new host, loads its
 * target web and hooks its data, page, query and finish events. The engine raises those events
 * from its own threads, so each handler passes its screen update to Report, which posts it to the
 * window's thread.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.SearchEngine.Core;

namespace Talrevan.Client.ApplicationBase.View.Content
{
	/// <summary>
	/// 搜索: choose a site's engine (from /Workspace/SearchEngines), set its query on the panel its
	/// host gives, start, stop and continue; the harvested companies and the progress show as
	/// they come.
	/// </summary>
	public class SearchWorkbenchWindowContent : UserControl
	{
		/// <summary>
		/// Backs Content: one shared instance is created on the first read and then reused.
		/// </summary>
		private static SearchWorkbenchWindowContent content = null;

		protected ComboBox cboEngines = new ComboBox();
		protected Panel pnlQuery = new Panel();
		protected ListView lvResults = new ListView();
		protected Label lblProgress = new Label();
		/// <summary>
		/// The host of the engine chosen last; it is null until the first choice.
		/// </summary>
		protected ISearchEngineHost m_host = null;

		public static SearchWorkbenchWindowContent Content
		{
			get
			{
				if (content == null)
					content = new SearchWorkbenchWindowContent();
				return content;
			}
		}

		public SearchWorkbenchWindowContent()
		{
			this.Text = "搜索";
			cboEngines.DropDownStyle = ComboBoxStyle.DropDownList;
			cboEngines.Dock = DockStyle.Top;
			// Each item built from the node is cast to SearchEngineCodon, so every codon under
			// that path must build one.
			foreach (SearchEngineCodon engine in AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/SearchEngines").BuildChildItems(this))
				cboEngines.Items.Add(engine);
			cboEngines.SelectedIndexChanged += new EventHandler(cboEngines_SelectedIndexChanged);
			pnlQuery.Dock = DockStyle.Left;
			pnlQuery.Width = 220;
			lvResults.View = System.Windows.Forms.View.Details;
			lvResults.FullRowSelect = true;
			lvResults.Dock = DockStyle.Fill;
			string[] columns = new string[] { "企业名称", "联系人", "电话", "邮箱", "省份", "城市", "结果" };
			foreach (string column in columns)
				lvResults.Columns.Add(column, column == "企业名称" ? 220 : 90);
			lblProgress.Dock = DockStyle.Bottom;
			lblProgress.Height = 22;
			// pnlQuery is first docked Left and is then set to Fill inside this panel, below the
			// engine list.
			Panel left = new Panel();
			left.Dock = DockStyle.Left;
			left.Width = 220;
			left.Controls.Add(pnlQuery);
			left.Controls.Add(cboEngines);
			pnlQuery.Dock = DockStyle.Fill;
			// WinForms docks the last added control first. So lblProgress takes the bottom, the
			// left panel takes the left edge, and lvResults fills what remains. The same rule puts
			// cboEngines above pnlQuery inside the left panel.
			this.Controls.Add(lvResults);
			this.Controls.Add(left);
			this.Controls.Add(lblProgress);
		}

		public void ShowWorkbenchWindow()
		{
			WorkbenchSingleton.Workbench.ShowView(this);
		}

		/// <summary>
		/// Makes the chosen engine's host, loads its target web and shows its query panel.
		/// </summary>
		private void cboEngines_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A running search of the previous host is stopped before that host is replaced. A
			// host with no thread, or with a finished one, is left as it is.
			if (m_host != null && m_host.CurrentThread != null && m_host.CurrentThread.IsAlive)
				m_host.SearchEngine.Stop();
			SearchEngineCodon codon = (SearchEngineCodon)cboEngines.SelectedItem;
			m_host = (ISearchEngineHost)codon.AddIn.CreateObject(codon.Class);
			AbstractSearchEngine engine = m_host.SearchEngine;
			// TargetWeb must be a Guid in text form, because the Guid constructor throws on
			// anything else.
			engine.Load(new Guid(codon.TargetWeb));
			engine.DataChanged += new DataChangeEventHandler(engine_DataChanged);
			engine.Finished += new FinishedEventHandler(engine_Finished);
			engine.NavigateHelper.PageIndexChanged += new PageIndexChangedEventHandler(engine_PageIndexChanged);
			engine.QueryHelper.Querying += new QueryEventHandler(engine_Querying);
			// The previous host's panel is removed and the result list is emptied, so only the new
			// engine's results show.
			pnlQuery.Controls.Clear();
			Panel panel = m_host.GetPanel();
			panel.Dock = DockStyle.Fill;
			pnlQuery.Controls.Add(panel);
			lvResults.Items.Clear();
			lblProgress.Text = engine.TargetWeb.Name;
		}

		/// <summary>
		/// Shows a text on the window's thread; the engine reports from its own threads.
		/// </summary>
		private void Report(MethodInvoker report)
		{
			// BeginInvoke posts the update without waiting for it. Before the handle exists, the
			// update runs at once on the calling thread.
			if (this.IsHandleCreated)
				this.BeginInvoke(report);
			else
				report();
		}

		private void engine_DataChanged(object sender, DataChangeEventArgs e)
		{
			// The row is built on the engine's thread, and only adding it goes through Report. A
			// Result above zero shows 新增; zero or less shows 已有.
			ListViewItem item = new ListViewItem(new string[] { e.Row["FullName"].ToString(), e.Row["Person"].ToString(), e.Row["Phone"].ToString(),
				e.Row["EmailAddress"].ToString(), e.Row["Province"].ToString(), e.Row["City"].ToString(), e.Result > 0 ? "新增" : "已有" });
			Report(delegate { lvResults.Items.Add(item); });
		}

		private void engine_PageIndexChanged(object sender, PageIndexChangedEventArgs e)
		{
			Report(delegate { lblProgress.Text = "正在读取第 " + e.PageIndex + " 页"; });
		}

		private void engine_Querying(object sender, QueryEventArgs e)
		{
			Report(delegate { lblProgress.Text = "正在查询 " + e.QueryString; });
		}

		private void engine_Finished(object sender, FinishedEventArgs e)
		{
			Report(delegate { lblProgress.Text = "完成，共解析 " + e.PageCounter + " 个页面"; });
		}
	}
}
