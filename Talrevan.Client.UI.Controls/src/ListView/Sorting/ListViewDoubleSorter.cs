using System;
using System.Collections;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// Compares two cell texts as decimal numbers.
	/// </summary>
	public class ListViewDoubleSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			return double.Parse((string)x).CompareTo(double.Parse((string)y));
		}
	}
}
