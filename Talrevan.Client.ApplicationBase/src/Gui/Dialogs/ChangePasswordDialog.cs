/*
 * Asks for the old password and the new one twice. OK checks the old password against the one
 * cached in ServiceFactory.CallerCredentials and checks that both new entries match. It then asks
 * the authentication web service to change the password, and only after that succeeds does it
 * replace the cached credentials. Any failed check or service error shows a message and leaves the
 * dialog open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Business.Application.Services;
using Talrevan.Business.Authentication;
using Talrevan.Business.Security;
using Talrevan.Security;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 修改密码: the old password, the new one twice; the server changes it.
	/// </summary>
	public class ChangePasswordDialog : Form
	{
		protected TextBox txtOldPassword = new TextBox();
		protected TextBox txtNewPassword = new TextBox();
		protected TextBox txtConfirmPassword = new TextBox();

		public ChangePasswordDialog()
		{
			this.Text = "修改密码";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(300, 140);
			string[] labels = new string[] { "原密码:", "新密码:", "确认新密码:" };
			TextBox[] boxes = new TextBox[] { txtOldPassword, txtNewPassword, txtConfirmPassword };
			// Rows are 28 px apart, and each label sits 2 px lower than its box so the texts line
			// up.
			for (int i = 0; i < boxes.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(16, 18 + i * 28, 80, 20);
				boxes[i].SetBounds(100, 16 + i * 28, 180, 20);
				boxes[i].PasswordChar = '*';
				this.Controls.Add(label);
				this.Controls.Add(boxes[i]);
			}
			Button ok = new Button();
			ok.Text = "确定";
			ok.SetBounds(124, 104, 75, 25);
			ok.Click += new EventHandler(btnOK_Click);
			Button cancel = new Button();
			cancel.Text = "取消";
			cancel.SetBounds(205, 104, 75, 25);
			cancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		protected void btnOK_Click(object sender, EventArgs e)
		{
			CallerCredentials credentials = ServiceFactory.CallerCredentials;
			// The old password is checked only against the locally cached credentials; the server
			// is not asked.
			if (txtOldPassword.Text != credentials.Password)
			{
				MessageBox.Show(this, "原密码不正确！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (txtNewPassword.Text != txtConfirmPassword.Text)
			{
				MessageBox.Show(this, "两次输入的新密码不一致！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The created service is cast to AuthenticationWebService to reach ChangePassword; a
			// failed cast is caught below and shown like any other failure.
			try
			{
				((AuthenticationWebService)ServiceFactory.Create(typeof(IAuthenticationService))).ChangePassword(txtNewPassword.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "修改密码失败：" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The new credentials keep the name and organization code and are set only after the
			// server succeeds, so later calls send the new password.
			ServiceFactory.CallerCredentials = new CallerCredentials(credentials.Name, txtNewPassword.Text, credentials.OrganizationCode);
			MessageBox.Show(this, "密码已修改。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			// The OK button has no DialogResult of its own, so the dialog closes only here, after
			// every check has passed.
			this.DialogResult = DialogResult.OK;
		}
	}
}
