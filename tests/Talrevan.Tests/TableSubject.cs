/*
 * Serves an in-memory table of Id (a Guid primary key) and Name as pages. GetData copies one page
 * of rows into a clone of the table and reports the total row count. The other overrides do
 * nothing or return null.
 */
using System;
using System.Data;

using Talrevan.Client.Pattern;

namespace Talrevan.Tests
{
	/// <summary>
	/// A PageableSubject whose GetData serves pages of an in-memory table keyed by Id.
	/// </summary>
	public class TableSubject : PageableSubject
	{
		public DataTable Table = new DataTable("Items");
		public int InitializeDataCalls;

		public TableSubject()
		{
			Table.Columns.Add("Id", typeof(Guid));
			Table.Columns.Add("Name", typeof(string));
			Table.PrimaryKey = new DataColumn[] { Table.Columns["Id"] };
		}

		/// <summary>
		/// Rows are added before InitializeSubject is called, and PageSize is set after it.
		/// </summary>
		public TableSubject(int rows, int pageSize) : this()
		{
			for (int i = 0; i < rows; i++)
				Table.Rows.Add(Guid.NewGuid(), "row" + i);
			InitializeSubject();
			PageSize = pageSize;
		}

		protected override DataSet GetData(int currentPageIndex)
		{
			DataSet ds = new DataSet();
			DataTable page = Table.Clone();
			// With 5 rows and a page size of 2, page 2 starts at i = 4 and stops at 5, which gives
			// one row. A negative page index fails i >= 0 at once and yields an empty page.
			for (int i = currentPageIndex * m_pageSize; i >= 0 && i < Table.Rows.Count && i < (currentPageIndex + 1) * m_pageSize; i++)
				page.ImportRow(Table.Rows[i]);
			ds.Tables.Add(page);
			// Reports the count of the whole table, not of the page.
			m_recordCounter = Table.Rows.Count;
			return ds;
		}

		public override Guid CurrentItemId
		{
			get { return CurrentItem == null ? Guid.Empty : (Guid)CurrentItem["Id"]; }
		}

		protected override DataRow GetItemById(Guid id) { return null; }
		public override void InitializeData() { InitializeDataCalls++; }
		public override DataSet LoadData(Guid id) { return null; }
		public override void Save(DataSet ds) { }
	}

	public class OtherTableSubject : TableSubject
	{
	}

	public class ThirdTableSubject : TableSubject
	{
	}
}
