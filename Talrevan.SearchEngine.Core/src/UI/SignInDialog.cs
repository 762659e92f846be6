/*
 * Builds the validate code dialog in code. SearchEngine and SignInForm must be set before it is
 * shown, because the Load handler reads both to fetch the image through WebCatcher. OK or Enter
 * writes the typed code into the parameter that ValidateCodeField names. Cancel or Escape closes
 * the dialog and leaves the parameters unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.UI
{
	/// <summary>
	/// 验证码: shows the validate code image of the site's sign-in and puts the code the user
	/// types into the sign-in parameter that carries it.
	/// </summary>
	public class SignInDialog : Form
	{
		private AbstractSearchEngine searchEngine;
		private SignInForm signInForm;
		private PictureBox picture = new PictureBox();
		private TextBox code = new TextBox();
		private Button ok = new Button();
		private Button cancel = new Button();

		public SignInDialog()
		{
			this.Text = "请输入验证码";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(260, 110);
			picture.SetBounds(12, 12, 120, 40);
			picture.SizeMode = PictureBoxSizeMode.Zoom;
			code.SetBounds(144, 20, 104, 22);
			ok.Text = "确定";
			ok.SetBounds(92, 72, 75, 25);
			// The button's DialogResult closes the modal dialog, and Ok_Click still runs first.
			ok.DialogResult = DialogResult.OK;
			ok.Click += new EventHandler(Ok_Click);
			cancel.Text = "取消";
			cancel.SetBounds(173, 72, 75, 25);
			cancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { picture, code, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.Load += new EventHandler(SignInDialog_Load);
		}

		public AbstractSearchEngine SearchEngine
		{
			get { return searchEngine; }
			set { searchEngine = value; }
		}

		public SignInForm SignInForm
		{
			get { return signInForm; }
			set { signInForm = value; }
		}

		private void SignInDialog_Load(object sender, EventArgs e)
		{
			picture.Image = searchEngine.WebCatcher.GetImage(signInForm.ValidateCodeUrl);
		}

		private void Ok_Click(object sender, EventArgs e)
		{
			// The text is stored exactly as typed, with no trimming and no check that it is empty.
			signInForm.Parameters[signInForm.ValidateCodeField].Value = code.Text;
		}
	}
}
