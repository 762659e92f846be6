/*
 * Uses the shared URL helper unchanged; nothing is overridden here.
 */
namespace Talrevan.SearchEngine.Ecteema
{
	public class TargetUrlHelper : Core.TargetUrlHelper
	{
		public TargetUrlHelper() { }

		
	}
}
