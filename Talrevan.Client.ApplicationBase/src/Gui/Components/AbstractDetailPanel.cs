/*
 * Panel listing every column of a record as name and value rows under a bold title.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// Every field of the record, a row each, under the panel's title.
	/// </summary>
	public abstract class AbstractDetailPanel : AbstractPagePanel
	{
		protected ListView m_fields = new ListView();

		public AbstractDetailPanel()
		{
			m_fields.View = System.Windows.Forms.View.Details;
			m_fields.FullRowSelect = true;
			m_fields.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_fields.Columns.Add("项目", 100);
			m_fields.Columns.Add("内容", 400);
			m_fields.Dock = DockStyle.Fill;
			Label title = new Label();
			// Title is read in this constructor, before any subclass constructor runs, so an
			// override must not depend on the subclass's fields.
			title.Text = this.Title;
			title.Font = new Font(Control.DefaultFont, FontStyle.Bold);
			title.Dock = DockStyle.Top;
			title.Height = 24;
			// The title is added last so it docks first at the top, and the list fills the space
			// that is left.
			this.Controls.Add(m_fields);
			this.Controls.Add(title);
		}

		public abstract string Title { get; }

		public override void LoadData(Guid id)
		{
			base.LoadData(id);
			m_fields.Items.Clear();
			DataTable table = Subject.LoadData(id).Tables[0];
			// The list is cleared before this check, so a missing record shows an empty list.
			if (table.Rows.Count == 0)
				return;
			foreach (DataColumn column in table.Columns)
				m_fields.Items.Add(new ListViewItem(new string[] { column.ColumnName, table.Rows[0][column].ToString() }));
		}
	}
}
