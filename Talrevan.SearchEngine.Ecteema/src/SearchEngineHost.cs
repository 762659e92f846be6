/*
 * Supplies the shared host base with a new SearchEngine on each call.
 */
namespace Talrevan.SearchEngine.Ecteema
{
	public class SearchEngineHost : Core.AbstractSearchEngineHost
	{
		public SearchEngineHost()
		{
		}

		protected override Core.AbstractSearchEngine GetSearchEngineInstance()
		{
			return new SearchEngine();
		}
	}
}
