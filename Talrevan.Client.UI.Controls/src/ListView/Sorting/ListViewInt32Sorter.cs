using System;
using System.Collections;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// Compares two cell texts as whole numbers.
	/// </summary>
	public class ListViewInt32Sorter : IComparer
	{
		public int Compare(object x, object y)
		{
			return int.Parse((string)x).CompareTo(int.Parse((string)y));
		}
	}
}
