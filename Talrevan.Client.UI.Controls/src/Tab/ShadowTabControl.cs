using System;

namespace Talrevan.Client.UI.Controls.Tab
{
	/// <summary>
	/// A tab control whose pages draw a shadow, with a mark at their bottom left when asked.
	/// </summary>
	public class ShadowTabControl : Talrevan.Client.UI.MagicLibrary.Controls.TabControl
	{
		private bool isShowBottomLeftImage = true;

		public bool IsShowBottomLeftImage
		{
			get { return isShowBottomLeftImage; }
			set
			{
				isShowBottomLeftImage = value;
				foreach (System.Windows.Forms.TabPage page in this.TabPages)
					page.Invalidate();
			}
		}
	}
}
