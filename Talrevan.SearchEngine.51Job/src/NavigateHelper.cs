/*
 * Specializes the core navigation helper so that page numbering starts at one.
 */
namespace Talrevan.SearchEngine._51Job
{
    public class NavigateHelper : Core.NavigateHelper
    {
        public NavigateHelper()
        {
            this.currentPageIndex = 1;
        }
        public override void Reset()
        {
            base.Reset();
            // This is set after base.Reset, so any page index the base assigns is replaced with
            // one.
            this.currentPageIndex = 1;
        }
    }
}
