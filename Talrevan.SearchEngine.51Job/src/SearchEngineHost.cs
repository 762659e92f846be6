/*
 * Hosts this site's search engine by returning a new instance from the core host's factory method.
 */
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine._51Job
{
    public class SearchEngineHost : AbstractSearchEngineHost
    {
        public SearchEngineHost()
        {
        }

        protected override AbstractSearchEngine GetSearchEngineInstance()
        {
            return new SearchEngine();
        }
    }
}
