namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现附件操作的能力接口。
	/// </summary>
	public interface IAttachment
	{
		/// <summary>
		///登载附件设置
		/// </summary>
		void ShowsAttachments();
	}
}
