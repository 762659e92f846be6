namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// PageIndexChanged Event Handler 切换页事件委托
    /// </summary>
    public delegate void PageIndexChangedEventHandler(object sender, PageIndexChangedEventArgs e);


	/// <summary>
	/// BeforeParseTargetUrl Event Handler 解析目标字符事件委托
	/// </summary>
	public delegate void BeforeParseTargetUrlEventHandler(object sender, BeforeParseTargetUrlEventArgs e);
	/// <summary>
	/// DataChanged Event Handler 抓取数据事件委托
	/// </summary>
	public delegate void DataChangeEventHandler(object sender, DataChangeEventArgs e);
	/// <summary>
	/// Finished Event Handler 抓取完成事件委托
	/// </summary>
	public delegate void FinishedEventHandler(object sender, FinishedEventArgs e);
	/// <summary>
	/// BeforeSend Event Handler 发送抓取数据委托
	/// </summary>
	public delegate void QueryEventHandler(object sender, QueryEventArgs e);
}
