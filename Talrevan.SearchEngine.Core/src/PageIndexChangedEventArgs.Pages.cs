/*
 * Paging data for a page change event. EndPage, PageJump and PageIndex all start at 1, the raiser
 * may set any of them, and nothing checks them against each other.
 */
namespace Talrevan.SearchEngine.Core
{
	using System;

	/// <summary>
	/// 分页信息
	/// </summary>
	public partial class PageIndexChangedEventArgs : EventArgs
	{
		public PageIndexChangedEventArgs()
		{
		}

		private int endPage = 1;

		public int EndPage
		{
			get{return this.endPage;}
			set{this.endPage = value;}
		}

		private int pageJump = 1;

		public int PageJump
		{
			get{return this.pageJump;}
			set{this.pageJump = value;}
		}

		private int pageIndex = 1;

		/// <summary>
		/// 当前页码
		/// </summary>
		public int PageIndex
		{
			get{return this.pageIndex;}
			set{this.pageIndex = value;}
		}
	}
}
