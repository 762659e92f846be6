namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// 实现日程表的能力接口。
	/// </summary>
	public interface ISchedule {
		/// <summary>
		/// 看日程表
		/// </summary>
		void ShowSchedules();
	}
}
