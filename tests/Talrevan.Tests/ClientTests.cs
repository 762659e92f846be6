using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using Talrevan.Business.Security;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Gui;
using Talrevan.Client.Pattern;
using Talrevan.Security;

namespace Talrevan.Tests
{
	[Collection("BusinessServer")]
	public class ClientTests
	{
		private BusinessServerFixture server;

		public ClientTests(BusinessServerFixture server)
		{
			this.server = server;
			server.Use();
			ClientSetup.Load();
		}

		class TestLoginForm : LoginForm
		{
			public DialogResult SignIn(string name, string password, bool online)
			{
				txtUserName.Text = name;
				txtPassword.Text = password;
				rdoOnline.Checked = online;
				rdoOffline.Checked = !online;
				chkProxy.Checked = true;
				txtProxyServer.Text = "127.0.0.1";
				txtProxyServerPort.Text = "8118";
				// Reset first, so a refused sign-in reads as None rather than as the result of the
				// previous call.
				this.DialogResult = DialogResult.None;
				btnOK_Click(this, EventArgs.Empty);
				return this.DialogResult;
			}
		}

		[Fact]
		public void SignInRefusesAnEmptyNameAndAWrongPasswordThenKeepsTheUser()
		{
			AppSettings.Set("settingsFileName", Guid.NewGuid() + ".settings");
			UserSettings.Initialize();
			using (TestLoginForm login = new TestLoginForm())
			using (MessageBoxes messages = new MessageBoxes(DialogResult.OK))
			{
				Assert.Equal(DialogResult.None, login.SignIn("", "demo", true));
				Assert.Equal(DialogResult.None, login.SignIn("demo", "wrong", true));
				// Neither refused attempt leaves a caller signed in; each refusal showed one
				// message box, answered with OK.
				Assert.Null(ServiceFactory.CallerCredentials);
				Assert.Equal(2, messages.Texts.Count);
				Assert.Contains("InvalidPasswordException", (string)messages.Texts[1]);

				Assert.Equal(DialogResult.OK, login.SignIn("demo", "demo", true));
			}
			// The sign-in set the thread's principal and wrote the settings file, whose user row
			// holds the full name from the server's seeded data.
			Assert.Equal("demo", Thread.CurrentPrincipal.Identity.Name);
			UserSettings saved = UserSettings.Deserialize();
			Assert.Equal("演示用户", saved.AuthenticationUser.Users[0].FullName);
			Assert.True(saved.IsOnline);
			Assert.Equal("8118", saved.ProxyServerPort);
			UserSettings.Delete();
		}

		/// <summary>
		/// 文件→修改密码, filled in with the old password and the new one twice.
		/// </summary>
		private static void ChangePassword(string oldPassword, string newPassword)
		{
			// The dialog's controls are reached by position: 1 takes the old password, 3 and 5 the
			// new one twice.
			using (Dialogs dialogs = new Dialogs(typeof(ChangePasswordDialog), delegate(Form dialog) {
				dialog.Controls[1].Text = oldPassword;
				dialog.Controls[3].Text = dialog.Controls[5].Text = newPassword;
				((Button)dialog.AcceptButton).PerformClick();
				// A refused change leaves the result at None; setting Cancel closes the modal
				// dialog so the command's Run returns.
				if (dialog.DialogResult == DialogResult.None)
					dialog.DialogResult = DialogResult.Cancel;
			}))
				new Talrevan.Client.ApplicationBase.Commands.ChangePassword().Run();
		}

		[Fact]
		public void AChangedPasswordSignsInAndTheOldOneIsRefused()
		{
			AppSettings.Set("settingsFileName", Guid.NewGuid() + ".settings");
			UserSettings.Initialize();
			using (DefaultWorkbench workbench = new DefaultWorkbench())
			using (TestLoginForm login = new TestLoginForm())
			using (MessageBoxes messages = new MessageBoxes(DialogResult.OK))
			{
				WorkbenchSingleton.Workbench = workbench;
				Assert.Equal(DialogResult.OK, login.SignIn("demo", "demo", false));
				// A wrong old password leaves the password unchanged, which the next sign-in with
				// demo shows.
				ChangePassword("wrong", "secret");
				Assert.Equal("原密码不正确！", messages.Texts[0]);
				Assert.Equal(DialogResult.OK, login.SignIn("demo", "demo", false));

				ChangePassword("demo", "secret");
				Assert.Equal("密码已修改。", messages.Texts[1]);
				Assert.Equal(DialogResult.None, login.SignIn("demo", "demo", false));
				Assert.Equal(DialogResult.OK, login.SignIn("demo", "secret", false));
				ChangePassword("secret", "demo");
			}
			UserSettings.Delete();
		}

		[Fact]
		public void TheWorkbenchLayoutSurvivesARestart()
		{
			// A fresh XDG_CONFIG_HOME gives this test an empty configuration folder, so the second
			// PropertyService can only read what the first one saved.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
			using (DefaultWorkbench workbench = new DefaultWorkbench())
			{
				workbench.Bounds = new Rectangle(20, 30, 700, 500);
				PropertyService properties = new PropertyService();
				properties.SetProperty("Workbench.WorkbenchMemento", workbench.CreateMemento());
				properties.Save();
			}
			using (DefaultWorkbench workbench = new DefaultWorkbench())
			{
				// A new workbench reading through a new PropertyService; equal bounds show the
				// layout went through the saved properties, with an empty memento as the fallback.
				workbench.SetMemento((WorkbenchMemento)new PropertyService().GetProperty("Workbench.WorkbenchMemento", new WorkbenchMemento()));
				Assert.Equal(new Rectangle(20, 30, 700, 500), workbench.Bounds);
			}
		}

		class TestCompanyView : CompanyWorkbenchWindowContent
		{
			public ListView List { get { return m_listView; } }

			public void Filter(string fromWeb, string province)
			{
				txtFromWeb.Text = fromWeb;
				cboProvince.Text = province;
				Query();
			}
		}

		[Fact]
		public void TheCompanyListPagesAndFilters()
		{
			// 60 companies with a source no other test uses, so the filter sees only these: at 50
			// rows a page that is 2 pages, 50 rows then 10.
			ClientSetup.MergeCompanys(server, "列表测试", 60);
			using (TestCompanyView view = new TestCompanyView())
			{
				view.Filter("列表测试", "");
				PageableSubject subject = (PageableSubject)view.Subject;
				Assert.Equal(2, subject.PageCounter);
				Assert.Equal(50, view.List.Items.Count);
				subject.GetNextPage();
				Assert.Equal(10, view.List.Items.Count);
				// Newest first: the 51st is the company merged 51st.
				Assert.Equal("51", view.List.Items[0].Text);
				Assert.Equal("列表测试公司51", view.List.Items[0].SubItems[1].Text);

				// Even i lie in 广东: 2, 4, … 60 is 30 companies on one page; company i was stamped
				// i minutes ago, so 2 is the newest and comes first.
				view.Filter("列表测试", "广东");
				Assert.Equal(1, subject.PageCounter);
				Assert.Equal(30, view.List.Items.Count);
				Assert.Equal("列表测试公司2", view.List.Items[0].SubItems[1].Text);
			}
		}

		/// <summary>
		/// A key press as the message loop hands it on: pre-processed, then sent to the control
		/// unless that took it.
		/// </summary>
		private static void Press(Control control, Keys key)
		{
			Message message = Message.Create(control.Handle, 0x0100, (IntPtr)key, IntPtr.Zero);	// WM_KEYDOWN
			// Only a key that pre-processing did not take is passed on to the control's protected
			// WndProc, reached by reflection.
			if (control.PreProcessControlMessage(ref message) != PreProcessControlState.MessageProcessed)
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { message });
		}

		[Fact]
		public void EachPageLoadSelectsItsFirstRowAndEachKeyMovesOneRecordAcrossPages()
		{
			ClientSetup.MergeCompanys(server, "键盘测试", 60);
			using (Form form = new Form())
			using (TestCompanyView view = new TestCompanyView())
			{
				// Shown, as the list's own key handling works only on a visible list.
				view.Dock = DockStyle.Fill;
				form.Controls.Add(view);
				form.Show();
				view.Filter("键盘测试", "");
				PageableSubject subject = (PageableSubject)view.Subject;
				// Loading the first page makes its first row current: company 1, stamped one
				// minute ago, the newest.
				Assert.Equal("键盘测试公司1", subject.CurrentItem["FullName"]);
				Assert.Equal(new int[] { 0 }, SelectedRows(view.List));

				Press(view.List, Keys.Down);
				Assert.Equal(new int[] { 1 }, SelectedRows(view.List));
				// From row 1, 48 presses reach row 49, the last of page 1; the 49th moves on to
				// page 2, whose first row is company 51.
				for (int i = 1; i < 50; i++)
					Press(view.List, Keys.Down);
				Assert.Equal(1, subject.CurrentPageIndex);
				Assert.Equal("键盘测试公司51", subject.CurrentItem["FullName"]);
				Assert.Equal(new int[] { 0 }, SelectedRows(view.List));
				// Up from the first row of page 2 goes back to page 1 and selects its last row,
				// 49.
				Press(view.List, Keys.Up);
				Assert.Equal(0, subject.CurrentPageIndex);
				Assert.Equal(new int[] { 49 }, SelectedRows(view.List));

				// A source with no companies loads an empty page, leaving no current item.
				view.Filter("没有的来源", "");
				Assert.Null(subject.CurrentItem);
			}
		}

		private static int[] SelectedRows(ListView list)
		{
			ArrayList rows = new ArrayList();
			foreach (ListViewItem item in list.Items)
				if (item.Selected)
					rows.Add(item.Index);
			// An int[] rather than the ArrayList, so Assert.Equal compares it element by element
			// with the expected arrays.
			return (int[])rows.ToArray(typeof(int));
		}
	}
}
