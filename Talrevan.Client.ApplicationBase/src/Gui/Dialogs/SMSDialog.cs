/*
 * The caller sets the public phone field before showing the dialog, and Load copies it into an
 * editable box. Send needs both a phone number and a message. It passes the trimmed number and the
 * untrimmed message to Communication.SendSMS, then confirms and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 发送短信: a message to the mobile phone set in phone, sent by the communication service.
	/// </summary>
	public class SMSDialog : Form
	{
		public string phone = string.Empty;
		protected TextBox txtPhone = new TextBox();
		protected TextBox txtMessage = new TextBox();

		public SMSDialog()
		{
			this.Text = "发送短信";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(320, 200);
			Label lblPhone = new Label();
			lblPhone.Text = "手机:";
			lblPhone.SetBounds(12, 16, 60, 20);
			txtPhone.SetBounds(76, 14, 232, 20);
			Label lblMessage = new Label();
			lblMessage.Text = "内容:";
			lblMessage.SetBounds(12, 46, 60, 20);
			txtMessage.Multiline = true;
			// The 70-character limit applies to typed text only; text set from code is not cut.
			txtMessage.MaxLength = 70;
			txtMessage.SetBounds(76, 44, 232, 110);
			Button send = new Button();
			send.Text = "发送";
			send.SetBounds(152, 164, 75, 25);
			send.Click += new EventHandler(send_Click);
			Button cancel = new Button();
			cancel.Text = "取消";
			cancel.SetBounds(233, 164, 75, 25);
			cancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { lblPhone, txtPhone, lblMessage, txtMessage, send, cancel });
			this.AcceptButton = send;
			this.CancelButton = cancel;
			// The phone field is read at Load, so it must be set before the dialog is shown; any
			// change after that is ignored.
			this.Load += delegate(object sender, EventArgs e) { txtPhone.Text = phone; };
		}

		protected void send_Click(object sender, EventArgs e)
		{
			// Entries made only of spaces count as empty.
			if (txtPhone.Text.Trim().Length == 0 || txtMessage.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "请输入手机号码和短信内容！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// There is no catch here, so if SendSMS throws, the confirmation and closing are
			// skipped.
			Communication.SendSMS(txtPhone.Text.Trim(), txtMessage.Text);
			MessageBox.Show(this, "短信已发送。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.DialogResult = DialogResult.OK;
		}
	}
}
