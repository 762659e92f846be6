using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Services;
using Talrevan.Client.Pattern;

namespace Talrevan.Tests
{
	/// <summary>
	/// The client as its Main sets it up: the AddIn tree of Talrevan.addin, the status bar
	/// service and the subjects.
	/// </summary>
	public static class ClientSetup
	{
		private static bool subjectsInitialized = false;

		public static void Load()
		{
			AddInTreeSingleton.Initialize(Path.Combine(Path.GetDirectoryName(typeof(ClientSetup).Assembly.Location), "Talrevan.addin"));
			if (!subjectsInitialized)
			{
				ServiceManager.Services.AddService(new DefaultStatusBarService());
				SubjectManager.Subjects.InitializeSubjectsSubsystem("/Workspace/Subjects");
				subjectsInitialized = true;
			}
		}

		/// <summary>
		/// Merges count companies of the given source into the business server; the i-th is named
		/// "{source}公司{i}" and lies in 广东 for even i, 江苏 for odd.
		/// </summary>
		public static void MergeCompanys(BusinessServerFixture server, string fromWeb, int count)
		{
			Talrevan.Business.Company.CompanyWebService service = new Talrevan.Business.Company.CompanyWebService();
			service.Url = server.Url("CompanyWebService.asmx");
			CompanyData data = new CompanyData();
			for (int i = 1; i <= count; i++)
				data.Companys.Rows.Add(new object[] { Guid.NewGuid(), fromWeb + "公司" + i, "地址" + i, "", i % 2 == 0 ? "广州" : "南京", i % 2 == 0 ? "广东" : "江苏",
					"联系人" + i, "020-8888" + (1000 + i), "1391234" + (1000 + i), "", "mail" + i + "@" + fromWeb + ".com", "", "", "", "", "http://" + fromWeb + "/" + i, "GET", "", fromWeb, DateTime.Now.AddMinutes(-i) });
			service.Merge(data);
		}
	}

	/// <summary>
	/// Answers every message box shown while it lives, and keeps their texts.
	/// </summary>
	public class MessageBoxes : IDisposable
	{
		public readonly ArrayList Texts = new ArrayList();
		private Dialogs dialogs;

		public MessageBoxes(DialogResult answer)
		{
			dialogs = new Dialogs(typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic), delegate(Form form) {
				Texts.Add(form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
				form.DialogResult = answer;
				form.Close();
			});
		}

		public void Dispose()
		{
			dialogs.Dispose();
		}
	}

	/// <summary>
	/// Hands each form of the given type, once, to an action as soon as it is shown, while it lives.
	/// </summary>
	public class Dialogs : IDisposable
	{
		public delegate void Action(Form form);

		private Timer timer = new Timer();
		private ArrayList seen = new ArrayList();

		public Dialogs(Type type, Action action)
		{
			timer.Interval = 100;
			timer.Tick += delegate(object sender, EventArgs e) {
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (type.IsInstanceOfType(form) && form.Visible && !seen.Contains(form))
					{
						seen.Add(form);
						action(form);
					}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Stop();
		}
	}
}
