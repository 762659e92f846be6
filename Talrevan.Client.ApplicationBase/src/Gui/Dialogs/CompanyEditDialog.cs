/*
 * Hosts a CompanyEditPanel that fills the dialog and sizes the dialog to the panel plus 60 px of
 * height. LoadData passes the company id straight on to the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 编辑企业资料: the company's fields; its menu (/System/Dialog/CompanyEditDialog/MenuBar)
	/// saves and closes.
	/// </summary>
	public class CompanyEditDialog : AbstractEditDialog
	{
		public CompanyEditDialog()
		{
			this.Text = "编辑企业资料";
			m_editPanel = new CompanyEditPanel();
			m_editPanel.Dock = DockStyle.Fill;
			// The size comes from the panel's size as it was created, before docking resizes it.
			this.ClientSize = new Size(m_editPanel.Width, m_editPanel.Height + 60);
			this.Controls.Add(m_editPanel);
			CreateMenuBar("/System/Dialog/CompanyEditDialog/MenuBar");
		}

		public void LoadData(Guid companyId)
		{
			m_editPanel.LoadData(companyId);
		}
	}
}
