using System;
namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 查询引发事件的事件数据类
	/// </summary>
	public partial class QueryEventArgs : EventArgs
	{
		private string queryString = string.Empty;

		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="queryString">查询串</param>
		public QueryEventArgs(string queryString)
		{
			// Handlers receive the query string exactly as passed in.
			this.queryString = queryString;
		}

		/// <summary>
		/// 查询串
		/// </summary>
		public string QueryString
		{
			get{ return queryString; }
		}		
	}
}
