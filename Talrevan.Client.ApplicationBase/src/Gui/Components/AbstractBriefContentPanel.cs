/*
 * Panel showing one record's name and contacts in a label, with buttons that hand editing and
 * deleting to subclasses.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// The record's name and contact in brief, with 编辑 and 删除 for the subject's current item.
	/// </summary>
	public abstract class AbstractBriefContentPanel : AbstractPagePanel
	{
		protected Label m_brief = new Label();

		public AbstractBriefContentPanel()
		{
			m_brief.SetBounds(16, 16, 460, 120);
			Button edit = new Button();
			edit.Text = "编辑";
			edit.SetBounds(16, 150, 75, 25);
			edit.Click += new EventHandler(edit_Click);
			Button delete = new Button();
			delete.Text = "删除";
			delete.SetBounds(97, 150, 75, 25);
			delete.Click += new EventHandler(delete_Click);
			this.Controls.AddRange(new Control[] { m_brief, edit, delete });
		}

		public override void LoadData(Guid id)
		{
			// Runs first so that m_entityId and Subject are set before the record is read.
			base.LoadData(id);
			DataTable table = Subject.LoadData(id).Tables[0];
			// Uses only the first row of the first table. With no row the label is cleared;
			// otherwise it shows the name, a blank line, then four contact lines.
			m_brief.Text = table.Rows.Count == 0 ? string.Empty : string.Format("{0}\r\n\r\n联系人：{1}\r\n电话：{2}\r\n手机：{3}\r\n邮箱：{4}",
				table.Rows[0]["FullName"], table.Rows[0]["Person"], table.Rows[0]["Phone"], table.Rows[0]["MobilePhone"], table.Rows[0]["EmailAddress"]);
		}

		public abstract void Delete();

		protected abstract void EditCurrentItem();

		private void edit_Click(object sender, EventArgs e)
		{
			EditCurrentItem();
		}

		private void delete_Click(object sender, EventArgs e)
		{
			Delete();
		}
	}
}
