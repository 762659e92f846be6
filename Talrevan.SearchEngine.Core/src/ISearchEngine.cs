using System;
using System.Threading;
using System.Windows.Forms;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 搜索器接口
	/// </summary>
	public interface ISearchEngine
	{
		/// <summary>
		/// 开始
		/// </summary>
		void Start();
		/// <summary>
		/// 停止
		/// </summary>
		void Stop();
		/// <summary>
		/// 加载搜索器
		/// </summary>
		/// <param name="id"></param>
		void Load(Guid id);
		/// <summary>
		/// 当抓取到数据
		/// </summary>
		event DataChangeEventHandler DataChanged;
		/// <summary>
		/// 解析目标字段
		/// </summary>
		event BeforeParseTargetUrlEventHandler BeforeParseTargetUrl;
		/// <summary>
		/// 当抓取结束
		/// </summary>
		event FinishedEventHandler Finished;
	}
	/// <summary>
	/// 搜索器宿主接口
	/// </summary>
	public interface ISearchEngineHost
	{
		/// <summary>
		/// 获得显示面板
		/// </summary>
		/// <returns></returns>
		Panel GetPanel();
		/// <summary>
		/// 获得目标字符
		/// </summary>
		/// <param name="targetWebId"></param>
		/// <returns></returns>
		string GetAvailableField(Guid targetWebId);
		/// <summary>
		/// 搜索器
		/// </summary>
		AbstractSearchEngine SearchEngine {get;}
		/// <summary>
		/// 当前搜索线程
		/// </summary>
		Thread CurrentThread {get;}
	}
}
