/*
 * Shows a company list with a row of filter boxes and a query button above it, bound to a subject
 * looked up by type. The constructor builds the filters and then fetches the subject.
 * ShowWorkbenchWindow brings the view forward, fills the province and city lists once, and runs
 * Query while the subject's PageCounter is still negative. Query copies every trimmed filter into
 * the subject and then reads the first page and record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.View.Content
{
	/// <summary>
	/// 企业资料: the company list of the workbench over the CompanySubject, with the subject's
	/// filters above it.
	/// </summary>
	public class CompanyWorkbenchWindowContent : AbstractListPanel
	{
		/// <summary>
		/// Backs Content: it is created on the first read and then reused, so every caller shares
		/// one list and its filter values.
		/// </summary>
		private static CompanyWorkbenchWindowContent content = null;

		protected CompanyListView m_listView = new CompanyListView();
		protected TextBox txtKeyword = new TextBox();
		protected TextBox txtStartDate = new TextBox();
		protected TextBox txtEndDate = new TextBox();
		protected TextBox txtCategory = new TextBox();
		protected ComboBox cboProvince = new ComboBox();
		protected ComboBox cboCity = new ComboBox();
		protected TextBox txtFromWeb = new TextBox();
		protected Button btnQuery = new Button();

		public static CompanyWorkbenchWindowContent Content
		{
			get
			{
				if (content == null)
					content = new CompanyWorkbenchWindowContent();
				return content;
			}
		}

		/// <summary>
		/// Subclasses call the protected constructor to reuse these filters with another subject
		/// type and title.
		/// </summary>
		public CompanyWorkbenchWindowContent() : this(typeof(CompanySubject), "企业资料")
		{
		}

		protected CompanyWorkbenchWindowContent(Type subjectType, string title)
		{
			this.Text = title;
			InitializeFilters();
			// The subject is looked up from SubjectManager by its type, after the filter controls
			// exist.
			this.Subject = SubjectManager.Subjects.GetSubject(subjectType);
		}

		protected override Control ListControl
		{
			get { return m_listView; }
		}

		private void InitializeFilters()
		{
			FlowLayoutPanel filters = new FlowLayoutPanel();
			filters.Dock = DockStyle.Top;
			filters.Height = 60;
			// Labels and fields pair by index, so both arrays must keep the same length and order.
			string[] labels = new string[] { "关键字", "开始日期", "结束日期", "行业", "省份", "城市", "来源" };
			Control[] fields = new Control[] { txtKeyword, txtStartDate, txtEndDate, txtCategory, cboProvince, cboCity, txtFromWeb };
			for (int i = 0; i < fields.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.AutoSize = true;
				label.Margin = new Padding(3, 6, 0, 0);
				// The keyword box at index 0 gets 140 pixels, and each other field gets 90.
				fields[i].Width = i == 0 ? 140 : 90;
				filters.Controls.Add(label);
				filters.Controls.Add(fields[i]);
			}
			btnQuery.Text = "查询";
			btnQuery.Height = 26;
			btnQuery.Click += new EventHandler(btnQuery_Click);
			filters.Controls.Add(btnQuery);
			this.Controls.Add(filters);
		}

		/// <summary>
		/// Shows the list in the workbench, reading its first page the first time.
		/// </summary>
		public void ShowWorkbenchWindow()
		{
			WorkbenchSingleton.Workbench.ShowView(this);
			// The lists are filled only while the province list is empty, so later calls keep the
			// items and selections. Each list starts with a blank item, which Query passes on as
			// an empty string.
			if (cboProvince.Items.Count == 0)
			{
				cboProvince.Items.Add("");
				foreach (DataRowView province in LookUpManager.Instance.GetLookUp("Provinces"))
					cboProvince.Items.Add(province["Name"]);
				cboCity.Items.Add("");
				foreach (DataRowView city in LookUpManager.Instance.GetLookUp("Citys"))
					cboCity.Items.Add(city["Name"]);
			}
			// Query runs only while the subject's PageCounter is negative, so showing the view
			// again leaves an earlier result in place.
			if (m_subject.PageCounter < 0)
				Query();
		}

		/// <summary>
		/// Reads the first page of the companies the filters select.
		/// </summary>
		public void Query()
		{
			CompanySubject subject = (CompanySubject)m_subject;
			// Each filter is trimmed before it is copied. All copies are made before Reset,
			// GetFirstPage and GetFirstRecord, which run in that order.
			subject.Keyword = txtKeyword.Text.Trim();
			subject.StartDate = txtStartDate.Text.Trim();
			subject.EndDate = txtEndDate.Text.Trim();
			subject.Category = txtCategory.Text.Trim();
			subject.Province = cboProvince.Text.Trim();
			subject.City = cboCity.Text.Trim();
			subject.FromWeb = txtFromWeb.Text.Trim();
			subject.Reset();
			subject.GetFirstPage();
			subject.GetFirstRecord();
		}

		private void btnQuery_Click(object sender, EventArgs e)
		{
			Query();
		}
	}
}
