/*
 * Plugs this site's URL, navigation and page-parsing helpers into the shared search engine base,
 * which obtains them through these factory overrides.
 */
namespace Talrevan.SearchEngine.Ecteema
{
	public class SearchEngine : Core.AbstractSearchEngine
	{
		public SearchEngine() { }

		protected override Core.TargetUrlHelper CreateTargetUrlHelperInstance()
		{
			return new TargetUrlHelper();
		}

		protected override Core.NavigateHelper CreateNavigateHelperInstance()
		{
			return new NavigateHelper();
		}

		protected override Core.TargetPageHelper CreateTargetPageHelperInstance()
		{
			return new TargetPageHelper();
		}
	}
}
