using System;
using System.Collections;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// Compares two cell texts as dates.
	/// </summary>
	public class ListViewDateSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			return DateTime.Parse((string)x).CompareTo(DateTime.Parse((string)y));
		}
	}
}
