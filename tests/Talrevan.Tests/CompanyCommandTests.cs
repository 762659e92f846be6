/*
 * Drives the company client views, dialogs, print commands and context-menu commands against the
 * shared business server fixture, then checks both the server data and what the Windows Forms
 * controls show. Each test first merges a few companies whose names share a prefix through
 * ClientSetup, then finds them by full name with CompanyId. It builds the real view, dialog or
 * workbench and runs commands with Owner and Tag set as a menu would set them. Some tests change
 * process-wide state: XDG_CONFIG_HOME, PATH, the workbench singleton, the authenticated user and
 * the stored print counter.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Xunit;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;
using Talrevan.Business.Security;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui;
using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Gui;

namespace Talrevan.Tests
{
	/// <summary>
	/// Tests in the "BusinessServer" collection run one after another and receive the same
	/// BusinessServerFixture instance.
	/// </summary>
	[Collection("BusinessServer")]
	public class CompanyCommandTests
	{
		private BusinessServerFixture server;

		/// <summary>
		/// xUnit builds a new instance for each fact, so this selects the fixture's server and
		/// reloads the client setup before every test.
		/// </summary>
		public CompanyCommandTests(BusinessServerFixture server)
		{
			this.server = server;
			server.Use();
			ClientSetup.Load();
		}

		/// <summary>
		/// Filters by full name only, with every other filter empty, and takes the first row's id.
		/// It expects at least one match, so callers merge the company first.
		/// </summary>
		private static Guid CompanyId(string fullName)
		{
			return Company.GetAllCompany(fullName, "", "", "", "", "", "").Companys[0].CompanyId;
		}

		/// <summary>
		/// Exposes the protected list and web filter box of the workbench content, so a test can
		/// query and read rows without clicking.
		/// </summary>
		class TestCompanyView : CompanyWorkbenchWindowContent
		{
			public ListView List { get { return m_listView; } }

			/// <summary>
			/// The text box is set before Query, so the query runs with this value in place. The
			/// tests pass the prefix given to MergeCompanys, so the list shows only that batch.
			/// </summary>
			public void Filter(string fromWeb)
			{
				txtFromWeb.Text = fromWeb;
				Query();
			}
		}

		[Fact]
		public void AnEditIsSavedToTheServerAndShownInTheList()
		{
			// The assertions below expect 编辑测试公司2 to be merged with the phone 020-88881002.
			ClientSetup.MergeCompanys(server, "编辑测试", 3);
			using (TestCompanyView view = new TestCompanyView())
			using (CompanyEditDialog dialog = new CompanyEditDialog())
			{
				view.Filter("编辑测试");
				dialog.LoadData(CompanyId("编辑测试公司2"));
				// Controls.Find with true searches all descendants, so the field is found wherever
				// it is nested in the dialog's layout.
				Assert.Equal("020-88881002", dialog.Controls.Find("Phone", true)[0].Text);
				dialog.Controls.Find("Phone", true)[0].Text = "020-12345678";
				dialog.SaveAndExit();

				// The saved phone is read back from the server first and then from the still-open
				// view. Row 1, sub-item 3 holds the second company's phone, so the list refreshed
				// without another Filter call.
				Assert.Equal("020-12345678", Company.GetCompanyById(CompanyId("编辑测试公司2")).Companys[0].Phone);
				Assert.Equal("020-12345678", view.List.Items[1].SubItems[3].Text);
			}
		}

		[Fact]
		public void DeleteRemovesTheCompanyAndReloadsTheWorkbenchList()
		{
			ClientSetup.MergeCompanys(server, "删除测试", 3);
			using (DefaultWorkbench workbench = new DefaultWorkbench())
			using (TestCompanyView view = new TestCompanyView())
			{
				// The command runs with a real workbench installed as the singleton and the view
				// shown in it.
				WorkbenchSingleton.Workbench = workbench;
				workbench.InitializeWorkspace();
				workbench.ShowView(view);
				view.Filter("删除测试");
				DeleteCurrentCompany command = new DeleteCurrentCompany();
				// Owner and Tag are set as the context menu would set them: the list the command
				// acts on and the company id.
				command.Owner = view.List;
				command.Tag = CompanyId("删除测试公司1");
				command.Run();

				// After Run, the server holds no company with that name, and the list shows the
				// other 2 of the 3 merged companies.
				Assert.Equal(0, Company.GetAllCompany("删除测试公司1", "", "", "", "", "", "").Companys.Count);
				Assert.Equal(2, view.List.Items.Count);
			}
		}

		[Fact]
		public void TheContentPageFillsItsTemplate()
		{
			ClientSetup.MergeCompanys(server, "模板测试", 1);
			using (CompanyContentPagePanel page = new CompanyContentPagePanel())
			{
				page.LoadData(CompanyId("模板测试公司1"));
				// The page's first control is the RichTextBox that holds the filled template.
				string text = ((RichTextBox)page.Controls[0]).Text;
				Assert.Contains("模板测试公司1", text);
				Assert.Contains("电话：  020-88881001", text);
				// No leftover "<%=" marker means every placeholder of the template was replaced.
				Assert.DoesNotContain("<%=", text);
			}
		}

		[Fact]
		public void TheTrialPrintCounterRefusesPastItsLimitAfterARestart()
		{
			ClientSetup.MergeCompanys(server, "打印测试", 2);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
			PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			// 300 is the limit named in the refusal message, so every print below starts out
			// refused.
			properties.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 300);
			properties.Save();
			Assert.Equal(300, (int)new PropertyService().GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));

			using (TestCompanyView view = new TestCompanyView())
			using (CompanyContentPagePanel page = new CompanyContentPagePanel())
			using (MessageBoxes messages = new MessageBoxes(DialogResult.OK))
			{
				view.Filter("打印测试");
				page.LoadData(CompanyId("打印测试公司1"));
				view.List.Items[0].Checked = true;
				// Four commands print from the content page, and PrintAllCheckedCompany prints the
				// checked rows of the list. Each gets the owner it reads from.
				AbstractMenuCommand[] commands = new AbstractMenuCommand[] { new PrintCurrentCompany(), new PrintPreviewCurrentCompany(),
					new PrintCurrentCompanyInDialog(), new PrintPreviewCurrentCompanyInDialog(), new PrintAllCheckedCompany() };
				foreach (AbstractMenuCommand command in commands)
				{
					command.Owner = command is PrintAllCheckedCompany ? (object)view.List : page;
					command.Tag = CompanyId("打印测试公司1");
					command.Run();
				}
				// At the limit, each of the five commands refuses with one message box, which
				// MessageBoxes answers with OK. That gives five texts, the last one from the
				// checked-list command, and the counter stays 300.
				Assert.Equal(5, messages.Texts.Count);
				Assert.Equal("体验版用户最多只能打印300条信息！", messages.Texts[4]);
				Assert.Equal(300, (int)properties.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));

				// Each checked company counts one: two do not fit under the limit, one does.
				properties.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 299);
				// With two rows checked and the counter at 299, the total would be 301, so the
				// print is refused. That adds a sixth message and leaves the counter at 299.
				view.List.Items[1].Checked = true;
				commands[4].Run();
				Assert.Equal(6, messages.Texts.Count);
				Assert.Equal(299, (int)properties.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));
				view.List.Items[1].Checked = false;
				// Counted before it prints, as the other print commands do; a machine without a
				// printer refuses the print itself.
				try { commands[4].Run(); }
				catch (System.Drawing.Printing.InvalidPrinterException) { }
				// With one row checked, 299 + 1 = 300 fits. The counter is raised even when the
				// missing printer then throws.
				Assert.Equal(300, (int)properties.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));
			}
			// The shared service's counter goes back to 0, so later tests using the same service
			// start below the limit.
			properties.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
		}

		/// <summary>
		/// Writes text into the dialog's message box, if it has one, and presses its accept
		/// button; a dialog that stays open (it refused) is cancelled.
		/// </summary>
		private static void Accept(Form dialog, ArrayList numbers)
		{
			// This depends on the dialogs' control order. Index 1 holds the number the dialog
			// opened with, and index 3 is a TextBox only on the dialog with a message field; the
			// outbox check expects the SMS line to end in 您好.
			numbers.Add(dialog.Controls[1].Text);
			if (dialog.Controls[3] is TextBox)
				dialog.Controls[3].Text = "您好";
			((Button)dialog.AcceptButton).PerformClick();
			// A refused click leaves DialogResult at None. Setting Cancel closes a modal form, so
			// the test does not hang on it.
			if (dialog.DialogResult == DialogResult.None)
				dialog.DialogResult = DialogResult.Cancel;
		}

		private static void Click(Control owner, Guid companyId, string label)
		{
			// Builds the company list's context menu from the add-in tree for this owner and
			// company. It clicks every item whose text matches, and clicks nothing if none match.
			foreach (ToolStripItem item in AddInTreeSingleton.AddInTree.GetTreeNode("/System/ContextMenu/CompanyListView").BuildChildItems(owner, companyId))
				if (item.Text == label)
					item.PerformClick();
		}

		[Fact]
		public void ContactingACompanyGoesToTheOutboxAndTheShellOrAsksForTheNumber()
		{
			ClientSetup.MergeCompanys(server, "联系测试", 1);
			// Gives the first company a web address, which the website command must later open.
			CompanyData company = Company.GetAllCompany("联系测试公司1", "", "", "", "", "", "");
			company.Companys[0].Web = "http://www.lianxi.example/";
			Company.Update(company);
			// This company gets an id, a name, a URL with GET, the 联系测试 value and a time, with
			// null in every other column. Both contact commands then find no number for it.
			CompanyData bare = new CompanyData();
			bare.Companys.Rows.Add(new object[] { Guid.NewGuid(), "联系测试无号码公司", null, null, null, null, null, null, null, null, null, null, null, null, null,
				"http://联系测试/0", "GET", null, "联系测试", DateTime.Now });
			Company.Merge(bare);
			// A script named xdg-open, put first on PATH, appends each argument it gets to
			// opened.txt. Opening mail and web links then records their targets and starts no
			// program.
			string shell = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(shell, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + shell + "/opened.txt\"\n");
			Process.Start("chmod", "+x " + shell + "/xdg-open").WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", shell + ":" + path);
			IAuthenticationService authentication = (IAuthenticationService)ServiceFactory.Create(typeof(IAuthenticationService));
			// The contact commands run as the user demo, whose name appears in each outbox line.
			UserSettings.Instance.AuthenticationUser = authentication.GetAuthenticationDataByName("demo", "");
			string outbox = Path.Combine(server.DataFolder, "outbox.txt");
			// The outbox is deleted so that only this test's lines are read back.
			File.Delete(outbox);

			ArrayList numbers = new ArrayList();
			using (DefaultWorkbench workbench = new DefaultWorkbench())
			using (ListView list = new ListView())
			using (MessageBoxes messages = new MessageBoxes(DialogResult.OK))
			using (Dialogs sms = new Dialogs(typeof(SMSDialog), delegate(Form dialog) { Accept(dialog, numbers); }))
			using (Dialogs phone = new Dialogs(typeof(PhoneCallDialog), delegate(Form dialog) { Accept(dialog, numbers); }))
			{
				WorkbenchSingleton.Workbench = workbench;
				// The company with numbers goes first and the bare one second. Each gets an SMS
				// and then a phone call.
				foreach (Guid id in new Guid[] { CompanyId("联系测试公司1"), CompanyId("联系测试无号码公司") })
				{
					Click(list, id, "发送短信");
					Click(list, id, "拨打电话");
				}
				// The numbers come from the first company: the mobile 13912341001, then
				// 02088881001, which is 020-88881001 without the dash. The bare company opens both
				// dialogs with empty numbers.
				Assert.Equal(new string[] { "13912341001", "02088881001", "", "" }, (string[])numbers.ToArray(typeof(string)));
				// The two successes are followed by the two prompts the dialogs show when their
				// number is empty; those dialogs are then cancelled by Accept.
				Assert.Equal(new string[] { "短信已发送。", "已接通呼叫服务。", "请输入手机号码和短信内容！", "请输入电话号码！" }, (string[])messages.Texts.ToArray(typeof(string)));

				Click(list, CompanyId("联系测试公司1"), "发送邮件");
				Click(list, CompanyId("联系测试公司1"), "访问企业网站");
			}
			// PATH is restored once the commands have run, before any result is read.
			Environment.SetEnvironmentVariable("PATH", path);
			string[] sent = File.ReadAllLines(outbox);
			// Only the accepted SMS and call reach the outbox, one tab-separated line each,
			// carrying the user name, the number and the message text.
			Assert.Equal(2, sent.Length);
			Assert.EndsWith("\tSMS\tdemo\t13912341001\t您好", sent[0]);
			Assert.Contains("\tPHONE\tdemo ", sent[1]);
			Assert.EndsWith("\t02088881001\t", sent[1]);
			// The script runs in separate processes, so this polls for up to 50 × 100 ms = 5 s
			// until both targets are written.
			for (int i = 0; i < 50 && (!File.Exists(shell + "/opened.txt") || File.ReadAllLines(shell + "/opened.txt").Length < 2); i++)
				System.Threading.Thread.Sleep(100);
			// The expected targets are the first company's mail address as a mailto link, then the
			// web address set earlier in this test.
			Assert.Equal(new string[] { "mailto:mail1@联系测试.com", "http://www.lianxi.example/" }, File.ReadAllLines(shell + "/opened.txt"));
		}
	}
}
