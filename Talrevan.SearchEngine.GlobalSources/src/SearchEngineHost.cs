/*
 * Host for this site whose only override gives the core host a new SearchEngine each time one is
 * requested.
 */
using Talrevan.SearchEngine.Core;
namespace Talrevan.SearchEngine.GlobalSources
{
    public class SearchEngineHost : Talrevan.SearchEngine.Core.AbstractSearchEngineHost
    {
        public SearchEngineHost()
        {

        }

        /// <summary>
        /// 获取查询器的实例
        /// </summary>
        /// <returns>查询器的实例</returns>
        protected override AbstractSearchEngine GetSearchEngineInstance()
        {
            return new SearchEngine();
        }
    }
}
