using System;
using System.Collections;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView
{
	/// <summary>
	/// A column header that compares the items of its list by the text of one column, in the
	/// list's Sorting order.
	/// </summary>
	public class SmartListViewColumnHeader : ColumnHeader, IComparer
	{
		private IComparer listviewSorter;
		private int column;

		/// <summary>
		/// Compares two cell texts.
		/// </summary>
		public IComparer ListviewSorter
		{
			get { return listviewSorter; }
			set { listviewSorter = value; }
		}

		/// <summary>
		/// The index of the subitem compared.
		/// </summary>
		public int Column
		{
			get { return column; }
			set { column = value; }
		}

		public int Compare(object x, object y)
		{
			int result = listviewSorter.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
			return this.ListView.Sorting == SortOrder.Descending ? -result : result;
		}
	}
}
