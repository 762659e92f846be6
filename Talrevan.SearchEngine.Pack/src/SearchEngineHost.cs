/*
 * Lets the core host run this package's engine, because the override returns a new Pack
 * SearchEngine on every call.
 */
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.Pack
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
