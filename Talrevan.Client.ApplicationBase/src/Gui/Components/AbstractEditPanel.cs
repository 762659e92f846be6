using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.Pattern;
using Talrevan.Client.UI.Controls.Tab;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// Edits one record: every text box of its tab pages named after a column shows and takes that
	/// column's value; Save hands the record to the subject and reloads the subject's page.
	/// </summary>
	public abstract class AbstractEditPanel : AbstractPagePanel
	{
		protected Label lblTitle = new Label();
		protected ShadowTabControl m_tabControl = new ShadowTabControl();
		protected DataSet m_data = null;

		public AbstractEditPanel()
		{
			lblTitle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Height = 24;
			m_tabControl.Dock = DockStyle.Fill;
			this.Controls.Add(m_tabControl);
			this.Controls.Add(lblTitle);
		}

		/// <summary>
		/// A new empty record set, for a record that is not there yet.
		/// </summary>
		protected abstract DataSet NewData();

		public override void LoadData(Guid id)
		{
			base.LoadData(id);
			m_data = id == Guid.Empty ? NewData() : Subject.LoadData(id);
			DataRow row = Row;
			foreach (TabPage page in m_tabControl.TabPages)
				foreach (Control control in page.Controls)
					if (control is TextBox && row.Table.Columns.Contains(control.Name))
						control.Text = row[control.Name].ToString();
		}

		private DataRow Row
		{
			get
			{
				DataTable table = m_data.Tables[0];
				if (table.Rows.Count == 0)
					table.Rows.Add(table.NewRow());
				return table.Rows[0];
			}
		}

		public void Save()
		{
			DataRow row = Row;
			foreach (TabPage page in m_tabControl.TabPages)
				foreach (Control control in page.Controls)
					if (control is TextBox && row.Table.Columns.Contains(control.Name) && row[control.Name].ToString() != control.Text)
						row[control.Name] = control.Text;
			Subject.Save(m_data);
			if (Subject is PageableSubject && ((PageableSubject)Subject).PageCounter >= 0)
				((PageableSubject)Subject).GetCurrentPage();
		}
	}
}
