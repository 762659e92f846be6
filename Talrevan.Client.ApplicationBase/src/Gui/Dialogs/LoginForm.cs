/*
 * Sign-in dialog. The constructor fills in the last user name, the online choice and the proxy
 * settings from UserSettings.Instance. OK checks the user name, stores the proxy and online
 * choices, sets ServiceFactory credentials, gives the current thread a principal and fetches the
 * user's authentication data. Only when all of that succeeds are the settings serialized and the
 * dialog closed with OK. On failure the credentials are cleared and the reason is shown.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Talrevan.Business.Application.Services;
using Talrevan.Business.Security;
using Talrevan.Security;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 登录: signs the user in at the business server. OK closes the dialog only once the server
	/// has accepted the user; the user's data, the online state and the proxy settings are then
	/// kept in UserSettings.
	/// </summary>
	public class LoginForm : Form
	{
		protected TextBox txtUserName = new TextBox();
		protected TextBox txtPassword = new TextBox();
		protected TextBox txtOrganizationCode = new TextBox();
		protected RadioButton rdoOnline = new RadioButton();
		protected RadioButton rdoOffline = new RadioButton();
		protected CheckBox chkProxy = new CheckBox();
		protected TextBox txtProxyServer = new TextBox();
		protected TextBox txtProxyServerPort = new TextBox();
		protected TextBox txtProxyUserName = new TextBox();
		protected TextBox txtProxyPassword = new TextBox();
		protected Button btnOK = new Button();
		protected Button btnCancel = new Button();

		public LoginForm()
		{
			InitializeComponent();
			UserSettings settings = UserSettings.Instance;
			// Only the first user row's name is restored; the password and organization code start
			// empty.
			if (settings.AuthenticationUser != null && settings.AuthenticationUser.Users.Rows.Count > 0)
				txtUserName.Text = settings.AuthenticationUser.Users[0].UserName;
			// Both radio buttons are set, so exactly one of them starts checked.
			rdoOnline.Checked = settings.IsOnline;
			rdoOffline.Checked = !settings.IsOnline;
			chkProxy.Checked = settings.IsProxy;
			txtProxyServer.Text = settings.ProxyServer;
			txtProxyServerPort.Text = settings.ProxyServerPort;
			txtProxyUserName.Text = settings.ProxyUserName;
			txtProxyPassword.Text = settings.ProxyPassword;
		}

		private void InitializeComponent()
		{
			this.Text = "登录";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(340, 330);
			string[] labels = new string[] { "用户名:", "密码:", "机构代码:" };
			TextBox[] boxes = new TextBox[] { txtUserName, txtPassword, txtOrganizationCode };
			for (int i = 0; i < boxes.Length; i++)
				AddField(labels[i], boxes[i], 16, 16 + i * 30);
			txtPassword.PasswordChar = '*';
			rdoOnline.Text = "在线";
			rdoOnline.SetBounds(100, 106, 70, 22);
			rdoOffline.Text = "离线";
			rdoOffline.SetBounds(180, 106, 70, 22);
			GroupBox grpProxy = new GroupBox();
			grpProxy.Text = "代理服务器";
			grpProxy.SetBounds(12, 136, 316, 150);
			chkProxy.Text = "使用代理服务器";
			chkProxy.SetBounds(12, 18, 200, 22);
			grpProxy.Controls.Add(chkProxy);
			labels = new string[] { "地址:", "端口:", "用户名:", "密码:" };
			boxes = new TextBox[] { txtProxyServer, txtProxyServerPort, txtProxyUserName, txtProxyPassword };
			for (int i = 0; i < boxes.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(12, 46 + i * 25, 76, 20);
				boxes[i].SetBounds(88, 44 + i * 25, 210, 20);
				grpProxy.Controls.Add(label);
				grpProxy.Controls.Add(boxes[i]);
			}
			txtProxyPassword.PasswordChar = '*';
			btnOK.Text = "登录";
			btnOK.SetBounds(172, 296, 75, 25);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = "取消";
			btnCancel.SetBounds(253, 296, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { rdoOnline, rdoOffline, grpProxy, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
		}

		/// <summary>
		/// Each label sits 2 px below its box, and the box starts 84 px to the right of the label.
		/// </summary>
		private void AddField(string text, TextBox box, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(x, y + 2, 84, 20);
			box.SetBounds(x + 84, y, 200, 20);
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		/// <summary>
		/// Signs in; an empty user name or the server's refusal is shown and the dialog stays.
		/// </summary>
		protected void btnOK_Click(object sender, EventArgs e)
		{
			if (txtUserName.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "请输入用户名！", "登录", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtUserName.Focus();
				return;
			}
			UserSettings settings = UserSettings.Instance;
			// These choices go into the settings instance before the sign-in attempt, so they stay
			// there even if it fails, but only a success serializes them.
			settings.IsProxy = chkProxy.Checked;
			settings.ProxyServer = txtProxyServer.Text.Trim();
			settings.ProxyServerPort = txtProxyServerPort.Text.Trim();
			settings.ProxyUserName = txtProxyUserName.Text;
			settings.ProxyPassword = txtProxyPassword.Text;
			settings.IsOnline = rdoOnline.Checked;
			try
			{
				// The credentials are set first because the next lines read them back from
				// ServiceFactory, both for the principal and for the name and code of the lookup.
				ServiceFactory.CallerCredentials = new CallerCredentials(txtUserName.Text.Trim(), txtPassword.Text, txtOrganizationCode.Text.Trim());
				Thread.CurrentPrincipal = AuthenticationServices.CreatePrincipal(ServiceFactory.CallerCredentials);
				IAuthenticationService service = (IAuthenticationService)ServiceFactory.Create(typeof(IAuthenticationService));
				settings.AuthenticationUser = service.GetAuthenticationDataByName(ServiceFactory.CallerCredentials.Name, ServiceFactory.CallerCredentials.OrganizationCode);
			}
			catch (Exception ex)
			{
				// A failed attempt leaves no credentials behind.
				ServiceFactory.CallerCredentials = null;
				MessageBox.Show(this, "登录失败：" + Reason(ex), "登录", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Settings are saved only after the server has returned the user's data.
			settings.Serialize();
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The first line of the server's message, which names the refusal.
		/// </summary>
		private static string Reason(Exception ex)
		{
			string message = ex.Message;
			// Only the text after the last "--->" is kept, and then its first line. For example,
			// "A ---> B\n at X" gives "B". A message with no arrow gives its own first line.
			int arrow = message.LastIndexOf("--->");
			if (arrow >= 0)
				message = message.Substring(arrow + 4);
			// Splitting on '\n' leaves a trailing '\r' on the first line, and Trim removes it.
			return message.Split('\n')[0].Trim();
		}
	}
}
