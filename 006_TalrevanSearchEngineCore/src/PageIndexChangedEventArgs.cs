using System;
namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 页面行号修改产生事件的事件数据类
	/// </summary>
	public class PageIndexChangedEventArgs : EventArgs
	{
		private int pageIndex;

		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="pageIndex">页面行号</param>
		public PageIndexChangedEventArgs(int pageIndex)
		{
			// The page index is fixed at construction.
			this.pageIndex = pageIndex;
		}

		/// <summary>
		/// 页面行号
		/// </summary>
		public int PageIndex
		{
			get{return pageIndex;}
		}
	}
}
