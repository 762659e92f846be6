namespace Talrevan.SearchEngine.Core.Components
{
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
}
