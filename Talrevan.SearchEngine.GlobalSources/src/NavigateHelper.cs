/*
 * Builds the URL for each results page. It takes the current query's action URL and appends the
 * selected second-level category value, with a page offset spliced in before ".htm".
 */
using System;

using Talrevan.SearchEngine.Core;
namespace Talrevan.SearchEngine.GlobalSources
{
    public class NavigateHelper:Talrevan.SearchEngine.Core.NavigateHelper
    {
        public NavigateHelper()
        {
            currentPageIndex = 1;
        }

        /// <summary>
        /// 重置导航对象
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // After the base reset, page numbering starts again at 1, so the next URL uses offset
            // 0.
            currentPageIndex = 1;
        }

        /// <summary>
        /// 准备跳转的Url
        /// </summary>
        protected override string PrepareUrl(string query)
        {
            string targetSite = this.SearchEngine.TargetWeb.CurrentQueryCondition.Action;

            //个性:未找到下一页按钮,猜测下一页地址
            string secondClass = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["SecondClass"].SelectedOption.Value;

            //计算分页
            int iPage = (currentPageIndex - 1) * 20;

            // The offset grows by 20 per page. For example, page 3 gives 40, which turns "x.htm"
            // into "x/40.htm". Every ".htm" in the value is replaced.
            targetSite += secondClass.Replace(".htm", "/" + iPage.ToString() + ".htm");

            //定义跳转到的URL
            return targetSite;
        }
    }
}
