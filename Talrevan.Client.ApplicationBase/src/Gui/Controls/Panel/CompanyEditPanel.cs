/*
 * Builds the company edit panel by borrowing the tab pages of a CompanyEditControl, sizing itself
 * to that control and showing fixed tab headers. NewData gives the inherited editing logic an
 * empty CompanyData, and Subject looks up the shared CompanySubject once and caches it in
 * m_subject.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Talrevan.Client.GuiBase;
using Talrevan.Client.Base;
using Talrevan.Client.Pattern;
using Talrevan.Client.UI.MagicLibrary;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	/// <summary>
	/// 企业编辑界面
	/// </summary>
	public class CompanyEditPanel : AbstractEditPanel
	{

		/// <summary>
		/// Supplies the tab pages and panel size; assigned only in InitializeComponent.
		/// </summary>
		private CompanyEditControl control = null;

		/// <summary>
		/// 构造函数
		/// </summary>		
		public CompanyEditPanel()
		{
			InitializeComponent();

			this.lblTitle.Text = "企业资料";
			//采用固定的TabPageHeader
			this.m_tabControl.HideTabsMode = Talrevan.Client.UI.MagicLibrary.Controls.TabControl.HideTabsModes.SHOWTABPAGEHEADER;
		}

		/// <summary>
		/// 新建企业数据集
		/// </summary>
		/// <returns>企业数据集 [CompanyData DataSet]</returns>
		protected override DataSet NewData()
		{
			return new CompanyData();
		}

		/// <summary>
		/// 初始化控件
		/// </summary>
		private void InitializeComponent()
		{
			this.control = new CompanyEditControl();
			this.m_tabControl.TabPages.AddRange(this.control.TabPages);
			this.Size = control.Size;
		}

		protected override Talrevan.Client.Pattern.AbstractSubject Subject
		{
			get
			{
				if(m_subject == null)
				{
					// Only the first read does this lookup; later reads return the cached
					// m_subject.
					m_subject = (CompanySubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
				}
				return m_subject;
			}
		}
	}
}
