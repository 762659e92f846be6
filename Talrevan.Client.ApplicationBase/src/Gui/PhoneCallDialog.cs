/*
 * The caller sets the public phone field before showing the dialog, and Load copies it into the
 * box. The call button asks Communication.PhoneCall to connect the signed-in user's phone call
 * service with the trimmed number, then confirms and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Business.Security;
using Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Client.ApplicationBase.Gui
{
	/// <summary>
	/// 拨打电话: the communication service calls the signed-in user's phone service and the
	/// number set in phone.
	/// </summary>
	public class PhoneCallDialog : Form
	{
		public string phone = string.Empty;
		protected TextBox txtPhone = new TextBox();

		public PhoneCallDialog()
		{
			this.Text = "拨打电话";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(300, 90);
			Label lblPhone = new Label();
			lblPhone.Text = "电话:";
			lblPhone.SetBounds(12, 16, 60, 20);
			txtPhone.SetBounds(76, 14, 212, 20);
			Button call = new Button();
			call.Text = "拨打";
			call.SetBounds(132, 54, 75, 25);
			call.Click += new EventHandler(call_Click);
			Button cancel = new Button();
			cancel.Text = "取消";
			cancel.SetBounds(213, 54, 75, 25);
			cancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { lblPhone, txtPhone, call, cancel });
			this.AcceptButton = call;
			this.CancelButton = cancel;
			// The field is read only at Load, so it must be set before the dialog is shown.
			this.Load += delegate(object sender, EventArgs e) { txtPhone.Text = phone; };
		}

		protected void call_Click(object sender, EventArgs e)
		{
			if (txtPhone.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "请输入电话号码！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// This needs UserSettings to hold authentication data with at least one user row, as a
			// successful login stores it. The service id comes from the first row.
			Communication.PhoneCall(UserSettings.Instance.AuthenticationUser.Users[0].PhoneCallServiceId, txtPhone.Text.Trim());
			MessageBox.Show(this, "已接通呼叫服务。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			// A throw from PhoneCall skips this line, so the dialog stays open.
			this.DialogResult = DialogResult.OK;
		}
	}
}
