using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Gui;

namespace Talrevan.Tests
{
	[Collection("BusinessServer")]
	public class CompanyCommandTests
	{
		private BusinessServerFixture server;

		public CompanyCommandTests(BusinessServerFixture server)
		{
			this.server = server;
			server.Use();
			ClientSetup.Load();
		}

		private static Guid CompanyId(string fullName)
		{
			return Company.GetAllCompany(fullName, "", "", "", "", "", "").Companys[0].CompanyId;
		}

		class TestCompanyView : CompanyWorkbenchWindowContent
		{
			public ListView List { get { return m_listView; } }

			public void Filter(string fromWeb)
			{
				txtFromWeb.Text = fromWeb;
				Query();
			}
		}

		[Fact]
		public void AnEditIsSavedToTheServerAndShownInTheList()
		{
			ClientSetup.MergeCompanys(server, "编辑测试", 3);
			using (TestCompanyView view = new TestCompanyView())
			using (CompanyEditDialog dialog = new CompanyEditDialog())
			{
				view.Filter("编辑测试");
				dialog.LoadData(CompanyId("编辑测试公司2"));
				Assert.Equal("020-88881002", dialog.Controls.Find("Phone", true)[0].Text);
				dialog.Controls.Find("Phone", true)[0].Text = "020-12345678";
				dialog.SaveAndExit();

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
				WorkbenchSingleton.Workbench = workbench;
				workbench.InitializeWorkspace();
				workbench.ShowView(view);
				view.Filter("删除测试");
				DeleteCurrentCompany command = new DeleteCurrentCompany();
				command.Owner = view.List;
				command.Tag = CompanyId("删除测试公司1");
				command.Run();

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
				string text = ((RichTextBox)page.Controls[0]).Text;
				Assert.Contains("模板测试公司1", text);
				Assert.Contains("电话：  020-88881001", text);
				Assert.DoesNotContain("<%=", text);
			}
		}

		[Fact]
		public void TheTrialPrintCounterRefusesPastItsLimitAfterARestart()
		{
			ClientSetup.MergeCompanys(server, "打印测试", 1);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
			PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			properties.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 300);
			properties.Save();
			Assert.Equal(300, (int)new PropertyService().GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));

			using (CompanyContentPagePanel page = new CompanyContentPagePanel())
			using (MessageBoxes messages = new MessageBoxes(DialogResult.OK))
			{
				page.LoadData(CompanyId("打印测试公司1"));
				PrintCurrentCompanyInDialog command = new PrintCurrentCompanyInDialog();
				command.Owner = page;
				command.Run();
				Assert.Equal("体验版用户最多只能打印300条信息！", messages.Texts[0]);
			}
			Assert.Equal(300, (int)properties.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));
			properties.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
		}
	}
}
