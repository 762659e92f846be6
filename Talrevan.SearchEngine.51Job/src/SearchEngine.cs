/*
 * Binds the core search engine to this site by supplying the site's URL, navigation and page
 * helper types through factory overrides.
 */
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine._51Job
{
    public class SearchEngine : AbstractSearchEngine
    {
        public SearchEngine()
        {
        }
        protected override Core.TargetUrlHelper CreateTargetUrlHelperInstance()
        {
            return new TargetUrlHelper();
        }
        protected override Core.NavigateHelper CreateNavigateHelperInstance()
        {
            // Gives the engine the navigation helper whose page index starts at one.
            return new NavigateHelper();
        }
        protected override Core.TargetPageHelper CreateTargetPageHelperInstance()
        {
            return new TargetPageHelper();
        }
    }
}
