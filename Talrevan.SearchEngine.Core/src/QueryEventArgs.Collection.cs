using System;
using System.Collections.Specialized;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// QueryEventArgs 发送数据的事件参数信息
	/// </summary>
	public partial class QueryEventArgs : System.EventArgs
	{
		/// <summary>
		/// The collection is kept as the given reference, not copied, so handlers that change it
		/// change the caller's data.
		/// </summary>
		public QueryEventArgs(NameValueCollection collection)
		{
			this.collection = collection;
		}


		private NameValueCollection collection;
		/// <summary>
		/// Query Data 搜索数据集
		/// </summary>
		public NameValueCollection Collection
		{
			get{return this.collection;}
		}
	}
}
