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
}
