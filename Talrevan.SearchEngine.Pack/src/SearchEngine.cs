/*
 * Supplies this package's helpers to the core engine. The base class calls the two factory
 * overrides, and each one returns a new helper from this namespace.
 */
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.Pack
{
    public class SearchEngine : AbstractSearchEngine
    {
        public SearchEngine()
        {
        }

        /// <summary>
        /// The unqualified names in these methods resolve to this namespace's subclasses, not to
        /// the core types.
        /// </summary>
        protected override Talrevan.SearchEngine.Core.TargetUrlHelper CreateTargetUrlHelperInstance()
        {
            return new TargetUrlHelper();
        }

        protected override Talrevan.SearchEngine.Core.TargetPageHelper CreateTargetPageHelperInstance()
        {
            return new TargetPageHelper();
        }
    }
}
