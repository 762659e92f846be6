using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Miscellaneous
{
	/// <summary>
	/// A separator of two horizontal lines, dark over light.
	/// </summary>
	public class DoubleLine : Control
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, this.Width, 0);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, this.Width, 1);
		}
	}
}
