namespace Talrevan.Client.Pattern {
	/// <summary>
	/// 实现刷新数据集的能力接口。
	/// </summary>
	public interface IRefresh {
		/// <summary>
		/// 重登载
		/// </summary>
		void Reload();
	}
}
