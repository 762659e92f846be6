/*
 * Builds the main application window at startup in one pass through Run. A DefaultWorkbench is
 * created and published through WorkbenchSingleton, given its workspace, restored from the layout
 * held by the property service, and then the singleton's workspace is created. Code that later
 * reaches WorkbenchSingleton.Workbench gets the object made here. Run returns true once every step
 * finishes, and an exception from any step propagates out of it.
 */
using System;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Properties;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Gui;
using Talrevan.Client.Win32;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class InitializeWorkbenchCommand : AbstractCommand
	{
		/// <summary>
		/// Property key for the saved window layout. The value read under it is cast to
		/// IXmlConvertable, so any other type stored there makes Run throw.
		/// </summary>
		const string workbenchMemento = "Workbench.WorkbenchMemento";

		public InitializeWorkbenchCommand()
		{
            
		}

		public override bool Run()
		{
            // The workbench becomes the singleton before its workspace is initialized. The saved
            // layout is applied before CreateWorkspace runs.
            DefaultWorkbench workbench = new DefaultWorkbench();
            WorkbenchSingleton.Workbench = workbench;
			workbench.InitializeWorkspace();
            PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			// Reads the layout that StartWorkbenchCommand stores under the same key on exit. A new
			// WorkbenchMemento is the default on first start.
			workbench.SetMemento((IXmlConvertable)propertyService.GetProperty(workbenchMemento, new WorkbenchMemento()));

			WorkbenchSingleton.CreateWorkspace();
			return true;
		}

		private bool Login()
		{
			LoginForm loginDialog = new LoginForm();

			if (loginDialog.ShowDialog() == DialogResult.OK)
			{
				return true;
			}
			return false;
		}

		
		#region 启动sql server服务
		private bool CheckSqlServer()
        {
			try
			{
				if (ServiceControllerEx.IsExists("MSSQL$TALREVAN"))
				{
                    ServiceControllerEx sc = new ServiceControllerEx("MSSQL$TALREVAN");
					if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
					{
						return true;
					}
                    if (sc.StartupType != "Automatic")
					{
						sc.StartupType = "Automatic";
                    }
					sc.Start();
					sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running);
					
					return true;
				}
				else
				{
					return CheckSqlConnection();
				}
			}
			catch (Exception e)
			{
				return false;
			}
		}
		private bool CheckSqlConnection()
        {
			return true;
		}
		#endregion
	}
}
