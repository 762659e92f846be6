/*
 * Adds nothing to the core URL helper; the Pack engine creates it.
 */
namespace Talrevan.SearchEngine.Pack
{
    public class TargetUrlHelper : Talrevan.SearchEngine.Core.TargetUrlHelper
    {
        public TargetUrlHelper()
        {
        }
    }
}
