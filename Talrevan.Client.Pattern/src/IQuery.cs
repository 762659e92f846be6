namespace Talrevan.Client.Pattern {
	/// <summary>
	/// 实现查询的能力接口。
	/// </summary>
	public interface IQuery {
		/// <summary>
		/// 查询窗口
		/// </summary>
		void Query();
	}
}
