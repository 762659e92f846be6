/*
 * After the base paint, dark lines mark the right and bottom edges, and a parent ShadowTabControl
 * with IsShowBottomLeftImage set adds a corner triangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Tab
{
	/// <summary>
	/// A tab page with a shadow on its right and bottom edges.
	/// </summary>
	public class ShadowTabPage : Talrevan.Client.UI.MagicLibrary.Controls.TabPage
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// These are the last pixel column and row: a 200 by 100 page draws at x 199 and y 99.
			int right = this.Width - 1;
			int bottom = this.Height - 1;
			e.Graphics.DrawLine(SystemPens.ControlDark, right, 0, right, bottom);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, bottom, right, bottom);
			ShadowTabControl tabControl = this.Parent as ShadowTabControl;
			if (tabControl != null && tabControl.IsShowBottomLeftImage)
				e.Graphics.FillPolygon(SystemBrushes.ControlDark, new Point[] { new Point(0, bottom - 8), new Point(8, bottom), new Point(0, bottom) });
		}
	}
}
