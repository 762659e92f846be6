namespace Talrevan.SearchEngine.Core.Components
{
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
}
