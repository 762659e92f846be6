/*
 * Starts the main window and blocks until it closes. It shows the workbench form maximized and
 * puts the signed-in user's name and the offline flag on the status bar. It then runs the Windows
 * Forms message loop on that form. Application.Run returns only after the form closes, so the
 * workbench memento is saved to the property service afterwards.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business.Security;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Properties;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Gui;
using Talrevan.Client.GuiBase.Services;
namespace Talrevan.Client.ApplicationBase.Commands {
	public class StartWorkbenchCommand : AbstractCommand
	{
		const string workbenchMemento = "Workbench.WorkbenchMemento";
		/// <summary>
		/// The service is looked up when the command is constructed, so it must already be
		/// registered by then.
		/// </summary>
		PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));

		public StartWorkbenchCommand()
		{
		}

		public override bool Run() {

			Form form = (Form)WorkbenchSingleton.Workbench;
			form.WindowState = FormWindowState.Maximized;
		
			try
			{
				// Any exception from Show is discarded and startup goes on into the message loop.
				form.Show();
			}
			catch (Exception)
			{
			}

			form.Focus();
			SetUserInfoStatus();
			SetOnlineStatus();
			System.Windows.Forms.Application.Run(form);

			propertyService.SetProperty(workbenchMemento, WorkbenchSingleton.Workbench.CreateMemento());
			return true;
		}

		private void SetUserInfoStatus()
        {
			DefaultStatusBarService service = (DefaultStatusBarService)ServiceManager.Services.GetService(typeof(DefaultStatusBarService));
                
			// Users[0] expects the authenticated user data to hold at least one row.
			service.SetUserInfo("登录用户:" + UserSettings.Instance.AuthenticationUser.Users[0].FullName);
		}

		private void SetOnlineStatus()
        {
			DefaultStatusBarService service = (DefaultStatusBarService)ServiceManager.Services.GetService(typeof(DefaultStatusBarService));
			service.SetOfflineStatus(!UserSettings.Instance.IsOnline);
		}
	}
}
