namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现提示的能力接口。
	/// </summary>
	public interface ITip
	{
		/// <summary>
		/// 登载提示
		/// </summary>
		void ShowTips();
	}
}
