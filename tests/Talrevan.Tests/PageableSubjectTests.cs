/*
 * Checks the page and record cursors of TableSubject, whose rows are named row0, row1 and so on.
 * The tests read its two constructor arguments as row count and page size. They cover page moves,
 * record moves that cross page borders, clamping at both ends, and how GetCurrentPage settles
 * after rows are deleted from the table.
 */
using System;
using Xunit;

namespace Talrevan.Tests
{
	public class PageableSubjectTests
	{
		[Fact]
		public void PagesMoveAndCountOverTheTable()
		{
			TableSubject subject = new TableSubject(7, 3);
			subject.GetFirstPage();
			// 7 rows at 3 per page give pages of 3, 3 and 1 rows, so 3 pages.
			Assert.Equal(3, subject.PageCounter);
			Assert.Equal(7, subject.RecordCounter);
			Assert.True(subject.IsFirstPage);
			Assert.False(subject.IsLastPage);
			Assert.Equal(1, subject.FindItemIndex(subject.CurrentView[1]));
			// FindItemIndex returns an index within the current page. row6 lies on the last page,
			// so it gives -1.
			Assert.Equal(-1, subject.FindItemIndex(new System.Data.DataView(subject.Table)[6]));

			subject.GetNextPage();
			Assert.Equal(1, subject.CurrentPageIndex);
			// Page 1 starts at row 1 × 3 = row3, and the first row of the new page becomes
			// current.
			Assert.Equal("row3", subject.CurrentItem["Name"]);

			subject.GetLastPage();
			Assert.Equal(2, subject.CurrentPageIndex);
			Assert.True(subject.IsLastPage);
			// The last page holds only row6.
			Assert.Equal(1, subject.CurrentView.Count);

			subject.GetPrevPage();
			subject.GetPrevPage();
			subject.GetPrevPage();
			// Three steps back from page 2 stop at page 0.
			Assert.Equal(0, subject.CurrentPageIndex);
			Assert.True(subject.IsFirstPage);
		}

		[Fact]
		public void RecordMovesCrossPagesAndClampAtTheEnds()
		{
			TableSubject subject = new TableSubject(5, 2);
			subject.GetFirstRecord();
			subject.GetNextRecord();
			subject.GetNextRecord();
			// Two steps from row0 reach row2, the first row of page 1.
			Assert.Equal(1, subject.CurrentPageIndex);
			Assert.Equal("row2", subject.CurrentItem["Name"]);

			subject.GetLastRecord();
			Assert.Equal(4, subject.CurrentRecordIndex);
			Assert.True(subject.IsLastRecord);
			subject.GetNextRecord();
			// A step past the last record stays on row4.
			Assert.Equal(4, subject.CurrentRecordIndex);
			Assert.Equal("row4", subject.CurrentItem["Name"]);

			subject.GetPrevRecord();
			Assert.Equal(1, subject.CurrentPageIndex);
			// Stepping back from row4 on page 2 crosses into page 1 at row3.
			Assert.Equal("row3", subject.CurrentItem["Name"]);

			subject.GetFirstRecord();
			Assert.Equal("row0", subject.CurrentItem["Name"]);
			subject.GetPrevRecord();
			// A step before the first record stays on row0.
			Assert.Equal(0, subject.CurrentRecordIndex);
			Assert.True(subject.IsFirstRecord);
			Assert.Equal("row0", subject.CurrentItem["Name"]);
		}

		[Fact]
		public void CurrentPageAfterDeletesKeepsTheItemOrFallsBack()
		{
			TableSubject subject = new TableSubject(5, 2);
			subject.GetFirstPage();
			subject.GetNextPage();
			subject.GetNextRecord();
			Assert.Equal("row3", subject.CurrentItem["Name"]);

			// Another row of the page goes: the selected one stays selected.
			subject.Table.Rows.RemoveAt(0);
			// The table is now row1 row2 row3 row4, so page 1 holds row3 and row4, and row3 stays
			// current.
			subject.GetCurrentPage();
			Assert.Equal("row3", subject.CurrentItem["Name"]);
			subject.GetPrevRecord();
			Assert.Equal("row2", subject.CurrentItem["Name"]);
			subject.GetNextRecord();

			// The selected row goes: the first row of the page is selected.
			subject.Table.Rows.RemoveAt(2);
			// The table is now row1 row2 row4, so page 1 holds only row4, which becomes current.
			subject.GetCurrentPage();
			Assert.Equal("row4", subject.CurrentItem["Name"]);

			// The current page goes: the subject falls back to the new last page.
			subject.GetLastPage();
			subject.Table.Rows.RemoveAt(2);
			// Removing row4 leaves row1 and row2, a single page. Page 0 becomes current, with row1
			// as its first row.
			subject.GetCurrentPage();
			Assert.Equal(1, subject.PageCounter);
			Assert.Equal(0, subject.CurrentPageIndex);
			Assert.True(subject.IsLastPage);
			Assert.Equal("row1", subject.CurrentItem["Name"]);

			// The last rows go: no row is current.
			subject.Table.Rows.Clear();
			// An empty table leaves CurrentItem null.
			subject.GetCurrentPage();
			Assert.Null(subject.CurrentItem);
		}
	}
}
