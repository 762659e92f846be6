using System;
namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 页面行号修改产生事件的事件数据类
	/// </summary>
	public partial class PageIndexChangedEventArgs : EventArgs
	{
		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="pageIndex">页面行号</param>
		public PageIndexChangedEventArgs(int pageIndex)
		{
			this.pageIndex = pageIndex;
		}
	}
}
