using System;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// A dialog editing one record in its edit panel.
	/// </summary>
	public class AbstractEditDialog : AbstractDialog
	{
		protected AbstractEditPanel m_editPanel = null;

		public AbstractEditDialog()
		{
		}

		/// <summary>
		/// Saves the record and closes.
		/// </summary>
		public void SaveAndExit()
		{
			m_editPanel.Save();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
