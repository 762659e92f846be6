namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现打印预览的能力接口。
	/// </summary>
	public interface IPrint {
		/// <summary>
		/// 打印
		/// </summary>
		void Print();
	}
}
