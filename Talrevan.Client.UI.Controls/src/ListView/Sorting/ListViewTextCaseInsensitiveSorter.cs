using System;
using System.Collections;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// Compares two cell texts ignoring case.
	/// </summary>
	public class ListViewTextCaseInsensitiveSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			return string.Compare((string)x, (string)y, true);
		}
	}
}
