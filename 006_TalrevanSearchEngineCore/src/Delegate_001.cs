namespace Talrevan.SearchEngine.Core
{
	using System;
	using System.Collections.Specialized;

	/// <summary>
	/// 抓取数据事件信息
	/// </summary>
	public partial class DataChangeEventArgs : System.EventArgs
	{
		/// <summary>
		/// mod is the number of collector threads and rem the number of the thread that produced
		/// this data.
		/// </summary>
		public DataChangeEventArgs(int mod, int rem, NameValueCollection collection)
		{
			this.mod = mod;
			this.rem = rem;
			this.collection = collection;
		}

		private NameValueCollection collection;

		/// <summary>
		/// 获得抓取数据集
		/// </summary>
		public NameValueCollection Collection
		{
			get{return this.collection;}
		}

		private int mod;

		/// <summary>
		/// 获得模数
		/// </summary>
		public int Mod
		{
			get{return this.mod;}
		}

		private int rem;

		/// <summary>
		/// 获得余数
		/// <para>假设抓置线程数大于 1，当前抓取数据所归属的 
		/// 抓取线程标号(1、2、3...)总数为模<see cref="Mod"/>,
		/// 标号余数为余数<see cref="Rem"/></para>
		/// </summary>
		public int Rem
		{
			get{return this.rem;}
		}
	}
	
	/// <summary>
	/// 分页信息
	/// </summary>
	public partial class PageIndexChangedEventArgs : EventArgs
	{
		public PageIndexChangedEventArgs()
		{
		}

		/// <summary>
		/// All three page values default to 1, so a handler that sets nothing reads page 1 of 1
		/// with a step of 1.
		/// </summary>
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

	/// <summary>
	/// FinishedEventHandler：抓取任务结束事件信息
	/// </summary>
	public partial class FinishedEventArgs : EventArgs
	{
		public FinishedEventArgs()
		{
		}
	}
}

namespace Talrevan.SearchEngine.Core.Components
{
	/// <summary>
	/// 选择输入/输出方式
	/// </summary>
	public enum OperateMode {
		/// <summary>
		/// 输入
		/// </summary>
		Find,
			/// <summary>
			/// 输出
			/// </summary>
			Erase
	}
	/// <summary>
	/// 循环方式
	/// </summary>
	public enum IterateMode{
		/// <summary>
		/// 逐一循环
		/// </summary>
		OneByOne,
			/// <summary>
			/// 不循环
			/// </summary>
			None
	}
	/// <summary>
	/// 大小写与转换方式
	/// </summary>
	public enum CaseMode
	{
		/// <summary>
		/// 只转换为大写
		/// </summary>
		Upper,
		/// <summary>
		/// 只转换为小写
		/// </summary>
		Lower,
		/// <summary>
		/// 不转换
		/// </summary>
		None
	}
	/// <summary>
	/// 比较方式
	/// </summary>
	public enum EqualType
	{
		/// <summary>
		/// 以Value属性值作为比较值
		/// </summary>
		ByValue,
		/// <summary>
		/// 以Text属性值作为比较值
		/// </summary>
		ByText
	}
}
