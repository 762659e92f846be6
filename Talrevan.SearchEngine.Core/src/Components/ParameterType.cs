namespace Talrevan.SearchEngine.Core.Components
{
	/// <summary>
	/// 参数类型
	/// </summary>
	public enum ParameterType
	{
		/// <summary>
		/// 查询字符串拼接
		/// </summary>
		Query,
		/// <summary>
		/// 表单提交
		/// </summary>
		Form
	}
}
