namespace Talrevan.Client.Pattern {
	/// <summary>
	/// 实现从数据集中删除数据的能力接口
	/// </summary>
	public interface IDelete {
		/// <summary>
		/// 删除数据
		/// </summary>
		void Delete();
	}
}
