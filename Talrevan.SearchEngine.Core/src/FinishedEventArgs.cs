/*
 * Carries the number of parsed target-site pages to handlers when a crawl finishes. The count is
 * fixed at construction and read-only.
 */
using System;
namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// 抓取完成产生事件的事件数据类
    /// </summary>
    public partial class FinishedEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor overwrites this field, so the 0 default is never observed.
        /// </summary>
        private int pageCounter = 0;

        /// <summary>
        /// 目标网站被解析的页面数量
        /// </summary>
        public int PageCounter
        {
            get
            {
                return pageCounter;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="pageCounter">目标网站被解析的页面数量</param>
        public FinishedEventArgs(int pageCounter)
        {
            this.pageCounter = pageCounter;
        }
    }
}
