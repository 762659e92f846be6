using System;
using Talrevan.SearchEngine.Core.Components;
namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// 解析目标页面URL之前产生事件的事件数据。
    /// </summary>
    public partial class BeforeParseTargetUrlEventArgs : EventArgs
    {
		/// <summary>
		/// 将被解析的目标页面URL
		/// </summary>
		private TargetUrlGroup url;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="url">目标页面URL</param>
        public BeforeParseTargetUrlEventArgs(TargetUrlGroup url)
        {
            // The group is stored as given and exposed read-only to handlers.
            this.url = url;
        }

		/// <summary>
		/// 将被解析的目标页面URL
		/// </summary>
		public TargetUrlGroup Url
		{
			get{ return url; }
		}
	}
}
