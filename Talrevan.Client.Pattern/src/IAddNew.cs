namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现新增的能力接口。
	/// </summary>
	public interface IAddNew {
		/// <summary>
		/// 新增
		/// </summary>
		void AddNew();
	}
}
