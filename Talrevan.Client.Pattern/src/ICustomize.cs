namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现自定义属性界面的能力接口
	/// </summary>
	public interface ICustomize
	{
		/// <summary>
		/// 自定义属性
		/// </summary>
		void Customize();
		/// <summary>
		/// 显示自定义界面
		/// </summary>
		void ShowCustomizeSetting();
	}
}
