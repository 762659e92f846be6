using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// A dialog of the client. The one last activated is CurrentDialog, which the commands of its
	/// menu act on; the menu comes from the AddIn tree.
	/// </summary>
	public class AbstractDialog : AbstractForm
	{
		private static AbstractDialog currentDialog = null;
		protected MenuStrip m_menuBar = null;

		public AbstractDialog()
		{
			this.StartPosition = FormStartPosition.CenterParent;
			this.Activated += new EventHandler(AbstractDialog_Activated);
			this.Load += new EventHandler(AbstractDialog_Activated);
		}

		public static AbstractDialog CurrentDialog
		{
			get { return currentDialog; }
		}

		/// <summary>
		/// Puts the menu items at the AddIn tree path above the dialog.
		/// </summary>
		protected void CreateMenuBar(string path)
		{
			m_menuBar = new MenuStrip();
			foreach (ToolStripItem item in AddInTreeSingleton.AddInTree.GetTreeNode(path).BuildChildItems(this))
				m_menuBar.Items.Add(item);
			this.Controls.Add(m_menuBar);
			this.MainMenuStrip = m_menuBar;
		}

		private void AbstractDialog_Activated(object sender, EventArgs e)
		{
			currentDialog = this;
		}
	}
}
