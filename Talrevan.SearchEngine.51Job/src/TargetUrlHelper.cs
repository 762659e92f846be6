/*
 * Uses the core URL helper's behavior unchanged for this site's engine.
 */
namespace Talrevan.SearchEngine._51Job
{
    public class TargetUrlHelper : Core.TargetUrlHelper
    {
        public TargetUrlHelper()
        {
        }
    }
}
