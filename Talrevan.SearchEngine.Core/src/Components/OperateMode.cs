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
}
