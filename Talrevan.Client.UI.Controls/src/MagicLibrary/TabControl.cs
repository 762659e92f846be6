using System;
using System.Drawing;

namespace Talrevan.Client.UI.MagicLibrary.Controls
{
	/// <summary>
	/// A tab control whose tab headers can be hidden, so that one page looks like a plain panel.
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		/// <summary>
		/// Whether the tab headers show.
		/// </summary>
		public enum HideTabsModes
		{
			SHOWTABPAGEHEADER,
			HideAlways
		}

		private HideTabsModes hideTabsMode = HideTabsModes.SHOWTABPAGEHEADER;

		public HideTabsModes HideTabsMode
		{
			get { return hideTabsMode; }
			set
			{
				hideTabsMode = value;
				this.PerformLayout();
			}
		}

		/// <summary>
		/// With the headers hidden the pages take the whole control.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				if (hideTabsMode == HideTabsModes.HideAlways)
					return this.ClientRectangle;
				return base.DisplayRectangle;
			}
		}
	}
}
