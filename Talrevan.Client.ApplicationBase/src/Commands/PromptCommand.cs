/*
 * Menu commands for database and data maintenance entries. Five of them show the same full-version
 * warning box, differing only in caption. ShowFileUniqueProcessDilaog opens a real dialog, and
 * Option returns at once. None of them reads or changes data, and each Run reports true whatever
 * the user does.
 */
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
namespace Talrevan.Client.ApplicationBase.Commands {
	/// <summary>
	/// These commands only show a full-version notice and return true. No data is touched.
	/// </summary>
	public class BackUp : AbstractMenuCommand
	{
		/// <summary>
		/// The box is modal, so Run returns only after the user dismisses it.
		/// </summary>
		public override bool Run()
		{
			MessageBox.Show("本功能只限正式版用户使用！","备份数据库",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			return true;
		}
	}

	public class Restore : AbstractMenuCommand
	{
		public override bool Run()
		{
			MessageBox.Show("本功能只限正式版用户使用！","恢复数据库",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			return true;
		}
	}

	public class Option : AbstractMenuCommand
	{
		public override bool Run()
		{
			return true;
		}
	}

    public class ShowReBuildIndexDilaog : AbstractMenuCommand
    {
        public override bool Run()
        {
            MessageBox.Show("本功能只限正式版用户使用！", "恢复数据库", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    }

    public class ClearData : AbstractMenuCommand
    {
        public override bool Run()
        {
            MessageBox.Show("本功能只限正式版用户使用！", "恢复数据库", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    } 

    public class ShowFileUniqueProcessDilaog : AbstractMenuCommand
    {
        public override bool Run()
        {
            // Modal over the workbench. The using block disposes the dialog when it closes.
            using(FileUniqueRowProcessDialog fileUniqueRowProcessDialog = new FileUniqueRowProcessDialog())
            {
                // Run blocks here until the dialog closes, and the dialog result is ignored.
                fileUniqueRowProcessDialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
            }
 
            return true;
        }
    }



    public class PrepareShutDown: AbstractMenuCommand
    {
        public override bool Run()
        {
            // Shows the same full-version notice. Nothing is shut down.
            MessageBox.Show("本功能只限正式版用户使用！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            
            return true;
        }
    }
}
