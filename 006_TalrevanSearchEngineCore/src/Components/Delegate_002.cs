namespace Talrevan.SearchEngine.Core.Components
{
	/// <summary>
	/// Http 方法
	/// </summary>
	public enum HttpMethod
	{
		/// <summary>
		/// 用 POST 方式提交
		/// </summary>
		POST,
		/// <summary>
		/// 用 GET 方式提交
		/// </summary>
		GET
	}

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
