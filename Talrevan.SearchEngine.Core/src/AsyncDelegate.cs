namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 委托：异步抓取
	/// </summary>
	public delegate void AsyncDelegate ();
}
