/*
 * Drives the client tools: the search view, the group mail dialog and the unique row tool. Each
 * test uses the shared server fixture and loads the client setup. Nested subclasses expose
 * protected controls and locks to the tests. The tests poll with sleeps until labels or exported
 * lists show that the background work has finished.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Pattern;

namespace Talrevan.Tests
{
	[Collection("BusinessServer")]
	public class ToolTests
	{
		private BusinessServerFixture server;

		public ToolTests(BusinessServerFixture server)
		{
			this.server = server;
			server.Use();
			ClientSetup.Load();
		}

		class TestSearchView : SearchWorkbenchWindowContent
		{
			public ComboBox Engines { get { return cboEngines; } }
			public ListView Results { get { return lvResults; } }
			public Label Progress { get { return lblProgress; } }
			public Panel Query { get { return pnlQuery; } }
		}

		/// <summary>
		/// Chooses the option of that text in the panel's choice for the parameter labelled so.
		/// </summary>
		private static void Choose(Control panel, string label, string option)
		{
			// Assumes each choice ComboBox directly follows its label in Controls. Every control
			// with a matching text is handled.
			for (int i = 0; i < panel.Controls.Count; i++)
				if (panel.Controls[i].Text == label)
					((ComboBox)panel.Controls[i + 1]).SelectedItem = option;
		}

		private static Button Button(Control panel, string text)
		{
			foreach (Control control in panel.Controls)
				if (control is Button && control.Text == text)
					return (Button)control;
			// Returns null when no such button exists, so a caller's PerformClick would throw.
			return null;
		}

		[Fact]
		public void TheSearchViewRunsAnEngineOfTheAddInFileAndListsItsCompanies()
		{
			using (SiteProxy proxy = new SiteProxy())
			using (TestSearchView view = new TestSearchView())
			{
				string[] labels = new string[view.Engines.Items.Count];
				for (int i = 0; i < labels.Length; i++)
					labels[i] = view.Engines.Items[i].ToString();
				Assert.Equal(new string[] { "前程无忧", "中华英才网", "Ecteema", "环球资源网", "中国包装网" }, labels);

				view.Engines.SelectedIndex = 0;
				// The engine's query panel is taken as the first control of Query.
				Control panel = view.Query.Controls[0];
				Choose(panel, "省份", "广东");
				Choose(panel, "行业", "电子技术");
				Button(panel, "开始").PerformClick();
				// Polls up to 600 times at 100 ms, which is 60 s, until the label starts with the
				// finish text.
				for (int i = 0; i < 600 && !view.Progress.Text.StartsWith("完成"); i++)
					Thread.Sleep(100);
				Assert.Equal("完成，共解析 3 个页面", view.Progress.Text);
				Assert.Equal(3, view.Results.Items.Count);
				// The sixth column is expected to hold the city from the query.
				Assert.Equal("深圳", view.Results.Items[0].SubItems[5].Text);
			}
		}

		class TestGroupSendEmailDialog : GroupSendEmailDialog
		{
			public void Write(string subject, string body)
			{
				txtSubject.Text = subject;
				txtBody.Text = body;
			}

			/// <summary>
			/// Held, it stops the send where it next counts a success.
			/// </summary>
			public object Successes { get { return m_successes.SyncRoot; } }
		}

		private static string[] Exported(GroupSendEmailDialog dialog, bool success)
		{
			// Export writes the success list or the failure list to the file, one address per
			// line.
			string fileName = Path.GetTempFileName();
			dialog.Export(success, fileName);
			return File.ReadAllLines(fileName);
		}

		/// <summary>
		/// Waits until every address was tried, as the exported lists tell.
		/// </summary>
		private static void WaitSent(GroupSendEmailDialog dialog, int addresses)
		{
			// Polls up to 300 times at 100 ms, which is 30 s, until success and failure lines add
			// up to the address count. On timeout it returns silently and the asserts decide.
			for (int i = 0; i < 300 && Exported(dialog, true).Length + Exported(dialog, false).Length < addresses; i++)
				Thread.Sleep(100);
		}

		[Fact]
		public void GroupMailGoesToTheQuerysCompaniesAndKeepsWhoFailed()
		{
			// The first company's two addresses plus one each for companies 2 and 3 make 4
			// addresses: 3 are valid and 1 is not.
			ClientSetup.MergeCompanys(server, "邮件测试", 3);
			Talrevan.Business.Application.Entities.CompanyData company = Talrevan.Business.ServiceInterfaces.Company.GetAllCompany("邮件测试公司1", "", "", "", "", "", "");
			company.Companys[0].EmailAddress = "not an address;a@邮件测试.com";
			Talrevan.Business.ServiceInterfaces.Company.Update(company);
			string pickup = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			// Mail is written to this directory as files, which are counted below.
			AppSettings.Set("SmtpPickupDirectory", pickup);
			AppSettings.Set("SmtpFrom", "sales@talrevan.example");
			CompanySubject subject = (CompanySubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
			// Limits ImportEmailAddress to the companies merged above. The value is reset at the
			// end of the test.
			subject.FromWeb = "邮件测试";
			using (TestGroupSendEmailDialog dialog = new TestGroupSendEmailDialog())
			{
				dialog.ImportEmailAddress();
				dialog.Write("新品推荐", "您好");
				// While the lock is held, the send stops at its next success. This lets a failure
				// show up while the send is still running.
				lock (dialog.Successes)
				{
					dialog.Send();
					for (int i = 0; i < 300 && Exported(dialog, false).Length == 0; i++)
						Thread.Sleep(100);
					// Pressed while the send still runs, a retry changes nothing.
					dialog.ReSendFailure();
					Assert.Equal(new string[] { "not an address" }, Exported(dialog, false));
				}
				WaitSent(dialog, 4);
				Assert.Equal(3, Exported(dialog, true).Length);
				Assert.Equal(new string[] { "not an address" }, Exported(dialog, false));
				Assert.Equal(3, Directory.GetFiles(pickup).Length);

				// After the send ends, the retry runs again. The invalid address fails once more
				// and no new file appears.
				dialog.ReSendFailure();
				// Gives the retry time to begin. Otherwise WaitSent could return at once, since
				// the counts already reach 4.
				Thread.Sleep(500);
				WaitSent(dialog, 4);
				Assert.Equal(new string[] { "not an address" }, Exported(dialog, false));
				Assert.Equal(3, Directory.GetFiles(pickup).Length);
			}
			subject.FromWeb = string.Empty;
		}

		[Fact]
		public void TheUniqueRowToolKeepsEachLineOnceInOrder()
		{
			string input = Path.GetTempFileName();
			string output = Path.GetTempFileName();
			// Five lines with three distinct values. The expected return value of 2 equals the
			// number of lines dropped.
			File.WriteAllLines(input, new string[] { "b@x.com", "a@x.com", "b@x.com", "c@x.com", "a@x.com" });
			using (FileUniqueRowProcessDialog dialog = new FileUniqueRowProcessDialog())
				Assert.Equal(2, dialog.Process(input, output));
			Assert.Equal(new string[] { "b@x.com", "a@x.com", "c@x.com" }, File.ReadAllLines(output));
		}
	}
}
