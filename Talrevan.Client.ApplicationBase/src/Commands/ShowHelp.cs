/*
 * Opens Help.chm from the entry assembly's folder at its table of contents, owned by the workbench
 * form. When the file is missing, nothing is shown and the command still returns true.
 */
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowHelp :AbstractMenuCommand
	{
		public override bool Run()
		{
			FileUtilityService fileUtilityService = (FileUtilityService)ServiceManager.Services.GetService(typeof(FileUtilityService));
			// The path is the folder of the running executable, a separator, then Help.chm.
			string helpFileName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + "Help.chm";
			if (fileUtilityService.TestFileExists(helpFileName))
			{
				
				Help.ShowHelp((Form)WorkbenchSingleton.Workbench,helpFileName,HelpNavigator.TableOfContents);
			}
			return true;
		}
	}
}
