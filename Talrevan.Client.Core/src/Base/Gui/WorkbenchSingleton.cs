using System;

namespace Talrevan.Client.Base.Gui
{
	/// <summary>
	/// Holds the one workbench of the program.
	/// </summary>
	public class WorkbenchSingleton
	{
		static IWorkbench workbench = null;

		public static IWorkbench Workbench {
			get {
				return workbench;
			}
			set {
				workbench = value;
			}
		}

		/// <summary>
		/// Fills the initialized workbench from the AddIn tree.
		/// </summary>
		public static void CreateWorkspace()
		{
			workbench.RedrawAllComponents();
		}
	}
}
