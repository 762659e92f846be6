using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.UI.Controls.ListView;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// A list whose columns are the display settings the server keeps for a table (field, caption,
	/// type, width), after a 序号 column counting the records.
	/// </summary>
	public abstract class AbstractCustomizeListView : SmartListView
	{
		/// <summary>
		/// The table whose display settings give the columns, e.g. Companys.
		/// </summary>
		protected string m_tableName = string.Empty;
		protected ArrayList m_fields = null;

		public AbstractCustomizeListView()
		{
			this.HideSelection = false;
			this.MultiSelect = false;
		}

		private void CreateColumns()
		{
			m_fields = new ArrayList();
			SmartListViewColumnHeader number = GetSmartListViewColumnHeader(typeof(int));
			number.Text = "序号";
			number.Width = 50;
			this.Columns.Add(number);
			foreach (DataRow setting in Company.GetCustomize(m_tableName).Tables[0].Rows)
			{
				SmartListViewColumnHeader header = GetSmartListViewColumnHeader(Type.GetType((string)setting["DataType"]));
				header.Text = (string)setting["Caption"];
				header.Width = int.Parse(setting["Width"].ToString());
				this.Columns.Add(header);
				m_fields.Add(setting["FieldName"]);
			}
		}

		/// <summary>
		/// Shows the rows of the view, numbered from startIndex + 1; each item's Tag is its row.
		/// </summary>
		public void SetItems(DataView view, int startIndex)
		{
			if (m_fields == null)
				CreateColumns();
			this.BeginUpdate();
			this.Items.Clear();
			int number = startIndex;
			foreach (DataRowView row in view)
			{
				ListViewItem item = new ListViewItem((++number).ToString());
				foreach (string field in m_fields)
				{
					object value = row[field];
					item.SubItems.Add(value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm") : value.ToString());
				}
				item.Tag = row;
				this.Items.Add(item);
			}
			this.EndUpdate();
		}
	}
}
