/*
 * Carries no data: raising the event is the whole report.
 */
namespace Talrevan.SearchEngine.Core
{
	using System;

	/// <summary>
	/// FinishedEventHandler：抓取任务结束事件信息
	/// </summary>
	public partial class FinishedEventArgs : EventArgs
	{
		public FinishedEventArgs()
		{
		}
	}
}
