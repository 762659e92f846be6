/*
 * Pairs one PageId, empty until set, with the requests for that page. The collection is created
 * once and has no setter, so callers add to it in place.
 */
using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// 目标页面URL组: the requests whose pages together hold one company.
    /// </summary>
    public class TargetUrlGroup
    {
        protected TargetUrlCollection targetUrls = new TargetUrlCollection();
        protected string pageId = string.Empty;

        public TargetUrlGroup()
        {
        }

        public TargetUrlCollection TargetUrls
        {
            get
            {
                return this.targetUrls;
            }
        }

        /// <summary>
        /// 目标页面标识
        /// </summary>
        public string PageId
        {
            get
            {
                return this.pageId;
            }
            set
            {
                this.pageId = value;
            }
        }
    }
}
