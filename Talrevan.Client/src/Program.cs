using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Services;
using Talrevan.Client.Pattern;

namespace Talrevan.Client
{
	/// <summary>
	/// Starts the client: loads the AddIn tree from Talrevan.addin beside the program, registers
	/// the services and the subjects, and runs the commands of /Workspace/Autostart in order until
	/// one of them returns false (sign-in cancelled). The properties are saved on the way out.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			string directory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			AddInTreeSingleton.Initialize(Path.Combine(directory, "Talrevan.addin"));
			ServiceManager.Services.AddService(new DefaultStatusBarService());
			SubjectManager.Subjects.InitializeSubjectsSubsystem("/Workspace/Subjects");
			PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			try
			{
				foreach (AbstractCommand command in AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/Autostart").BuildChildItems(null))
					if (!command.Run())
						break;
			}
			finally
			{
				propertyService.Save();
			}
		}
	}
}
