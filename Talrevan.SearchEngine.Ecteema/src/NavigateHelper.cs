/*
 * Numbers result pages from 1, on creation and after Reset.
 */
namespace Talrevan.SearchEngine.Ecteema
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
			this.currentPageIndex = 1;
		}
	}
}
