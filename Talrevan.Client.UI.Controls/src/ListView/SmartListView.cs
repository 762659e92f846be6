using System;
using System.Windows.Forms;
using System.Drawing;
using Talrevan.Client.UI.Controls.ListView.Sorting;

namespace Talrevan.Client.UI.Controls.ListView
{
	/// <summary>
	/// SmartListViewColumnSorter.
	/// Intelligent AutoSize column width.
	/// Columnheader with proper sorting.
	/// </summary>
	public class SmartListView : System.Windows.Forms.ListView
	{
		/// <summary>
		/// Sets up a details view with full-row selection and no column reordering; clicking a
		/// header sorts through that header's sorter.
		/// </summary>
		public SmartListView ()
		{
			this.FullRowSelect = true;
			this.View = View.Details;
			this.AllowColumnReorder = false;
			this.ColumnClick += new ColumnClickEventHandler(this.SmartListView_ColumnClick);
		}

		/// <summary>
		/// Every column of items is resized to the width of the content, width of the header or a subitem image if one (depends on the largest measure).
		/// </summary>
		public void AutoSize()
		{
			SizeF sizef;

			// The measurement loop indexes SubItems[j] for every column, so each item needs as
			// many subitems as there are columns.
			int itemCount = this.Items.Count;
			int colCount = this.Columns.Count;
			Graphics g = Graphics.FromHwnd(this.Handle);
			StringFormat fmt = new StringFormat(StringFormat.GenericDefault);
			float[] maxwidth = new float[colCount];
			int imageWidth = 0;

			if (this.SmallImageList != null)
				imageWidth = this.SmallImageList.ImageSize.Width;

			// First the Column header texts
			for (int header = 0; header < colCount; header++)
			{
				// Text wider than 300 is wrapped when measured, so no column is measured wider
				// than 300 plus the padding added below.
				sizef = g.MeasureString(this.Columns[header].Text, this.Font, 300, fmt);

				// The image width is added to every header, not only the first, so each header
				// leaves room for a subitem image.
				if (sizef.Width > maxwidth[header])
					maxwidth[header] = sizef.Width + imageWidth;
			}

			// Second the content
			for (int i = 0; i < itemCount; i++)
				for (int j = 0; j < colCount; j++)
				{
					sizef = g.MeasureString(this.Items[i].SubItems[j].Text, this.Font, 300, fmt);
					
					// Compensate for image
					if (this.CheckBoxes && j == 0)
						sizef.Width+=24;

					if (this.SmallImageList != null && j == 0)
						sizef.Width+=imageWidth;

					if (sizef.Width > maxwidth[j])
						maxwidth[j] = sizef.Width;
				}

			g.Dispose();
			fmt.Dispose();

			this.BeginUpdate();
			for (int k = 0; k < colCount; k++)
				this.Columns[k].Width = (int)maxwidth[k] + 12;
			this.EndUpdate();
		}

		private int filledWidth = -1;
		private int filledClientWidth = -1;

		protected override void WndProc(ref System.Windows.Forms.Message message)
		{
			int msg = message.Msg;

			// 15 is the window paint message; on a paint the last column is made to fill the list.
			if (msg == 15) // Repaint
			{
				// Setting a width repaints the list, so the width is set only when the column or
				// the client width changed since it last filled, or the paints never end.
				if (this.View == View.Details && this.Columns.Count > 0
					&& (this.Columns[this.Columns.Count-1].Width != filledWidth || this.ClientSize.Width != filledClientWidth))
				{
					// Width -2 makes the last column stretch to fill the remaining client width,
					// so any width AutoSize gave it is replaced on the next paint.
					this.Columns[this.Columns.Count-1].Width = -2;
					filledWidth = this.Columns[this.Columns.Count-1].Width;
					filledClientWidth = this.ClientSize.Width;
				}
			}

			base.WndProc(ref message);
		}

		/// <summary>
		/// Returns a column header with a sorter for the given type.
		/// </summary>
		public static SmartListViewColumnHeader GetSmartListViewColumnHeader(Type type)
		{
			SmartListViewColumnHeader header = new SmartListViewColumnHeader();
			// Headers must be SmartListViewColumnHeader instances, or the column click does
			// nothing because the cast yields null.
			string info = string.Empty;

			if (type == typeof(string))
			{
				header.ListviewSorter = new ListViewTextCaseInsensitiveSorter();
				return header;
			}
			else if (type == typeof(int))
			{
				header.ListviewSorter = new ListViewInt32Sorter();
				return header;
			}
			else if (type == typeof(decimal) || type == typeof(double))
			{
				header.ListviewSorter = new ListViewDoubleSorter();
				return header;
			}
			else if (type == typeof(DateTime))
			{
				header.ListviewSorter = new ListViewDateSorter();
				return header;
			}

			// Types other than string, int, decimal, double and DateTime have no sorter and fail
			// here, when the header is created.
			info = string.Format("Type [{0}] is not implemented for sorting", type);
			throw new NotImplementedException(info);
		}

		private void SmartListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			try 
			{
				System.Windows.Forms.ListView listView = sender as System.Windows.Forms.ListView;
				SmartListViewColumnHeader columnHeader = listView.Columns[e.Column] as SmartListViewColumnHeader;

				// The first click sorts ascending, and later clicks toggle; the order is shared
				// across columns, so switching columns keeps toggling.
				if (listView.Sorting == SortOrder.None)
					listView.Sorting = SortOrder.Ascending;
				else if (listView.Sorting == SortOrder.Ascending)
					listView.Sorting = SortOrder.Descending;
				else
					listView.Sorting = SortOrder.Ascending;

				// The header acts as the comparer, and Column tells it which subitem to compare.
				columnHeader.Column = e.Column;
				this.ListViewItemSorter = columnHeader; 
			}
			catch{}
		}
	}
}
