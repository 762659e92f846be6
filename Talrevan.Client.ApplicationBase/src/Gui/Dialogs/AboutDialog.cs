/*
 * A fixed-size dialog that shows the product caption, the version of the assembly holding this
 * class and a trial notice, with one button that closes it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 关于: the product, its version and the trial notice.
	/// </summary>
	public class AboutDialog : Form
	{
		public AboutDialog()
		{
			this.Text = "关于";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(320, 150);
			Label about = new Label();
			about.Text = "Talrevan 企业信息搜索\r\n\r\n版本 " + Assembly.GetExecutingAssembly().GetName().Version
				+ "\r\n\r\n体验版：部分功能只限正式版用户使用。";
			about.SetBounds(16, 16, 288, 90);
			Button ok = new Button();
			ok.Text = "确定";
			ok.SetBounds(229, 114, 75, 25);
			ok.DialogResult = DialogResult.OK;
			this.Controls.AddRange(new Control[] { about, ok });
			// The one button is both accept and cancel, so Enter and Esc both click it and close
			// the dialog with DialogResult.OK.
			this.AcceptButton = ok;
			this.CancelButton = ok;
		}
	}
}
