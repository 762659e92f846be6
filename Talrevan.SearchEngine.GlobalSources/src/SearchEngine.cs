/*
 * Site-specific engine that plugs this namespace's query, results-page and navigation helpers into
 * AbstractSearchEngine through its factory overrides. The base class then drives the search using
 * their URL building and data cleanup.
 */
using Talrevan.SearchEngine.Core;
namespace Talrevan.SearchEngine.GlobalSources
{
    public class SearchEngine : Talrevan.SearchEngine.Core.AbstractSearchEngine
    {
        public SearchEngine()
        {

        }

        /// <summary>
        /// 创建查询器的实例
        /// </summary>
        /// <returns>Talrevan.SearchEngine.Core.QueryHelper查询器</returns>
        protected override Talrevan.SearchEngine.Core.QueryHelper CreateQueryHelperInstance()
        {
            // Each call creates a new helper, and nothing is cached here. The three overrides pair
            // the base types with the same-named classes in this namespace.
            return new QueryHelper();
        }

        /// <summary>
        /// 创建汇总页分析器的实例
        /// </summary>
        /// <returns>Talrevan.SearchEngine.Core.TargetPageHelper汇总页分析器</returns>
        protected override Talrevan.SearchEngine.Core.TargetPageHelper CreateTargetPageHelperInstance()
        {
            return new TargetPageHelper();
        }

        /// <summary>
        /// 创建导航的实例
        /// </summary>
        /// <returns>Talrevan.SearchEngine.Core.NavigateHelper导航</returns>
        protected override Talrevan.SearchEngine.Core.NavigateHelper CreateNavigateHelperInstance()
        {
            return new NavigateHelper();
        }
    }
}
