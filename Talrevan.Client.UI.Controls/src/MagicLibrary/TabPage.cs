using System;
using System.Windows.Forms;

namespace Talrevan.Client.UI.MagicLibrary.Controls
{
	/// <summary>
	/// A tab page with a title and one hosted control that fills it.
	/// </summary>
	public class TabPage : System.Windows.Forms.TabPage
	{
		private System.Windows.Forms.Control control = null;
		private TabControl tabControl = null;

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		/// <summary>
		/// The control shown in the page, docked to fill it.
		/// </summary>
		public System.Windows.Forms.Control Control
		{
			get { return control; }
			set
			{
				if (control != null)
					this.Controls.Remove(control);
				control = value;
				if (control != null)
				{
					control.Dock = DockStyle.Fill;
					this.Controls.Add(control);
				}
			}
		}

		/// <summary>
		/// The tab control the page belongs to.
		/// </summary>
		public TabControl TabControl
		{
			get { return tabControl; }
			set { tabControl = value; }
		}
	}
}
