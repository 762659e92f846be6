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
}
