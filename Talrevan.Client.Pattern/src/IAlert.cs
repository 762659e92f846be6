namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现更新日志的能力接口。
	/// </summary>
	public interface IAlert
	{
		/// <summary>
		/// 登载更新日志
		/// </summary>
		void ShowAlert();
	}
}
