/*
 * A user control that shows a list in a tab control whose only page hides its tabs. The page also
 * holds a page-navigation bar and a divider line. Subclasses supply the list through ListControl.
 * Setting Subject hands the same paged subject to the navigation bar and, when the list is an
 * observer, to the list. Reload asks that subject to fetch its current page again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.Base;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Pattern;
using Talrevan.Client.UI;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.UI.Controls.Tab;
using Talrevan.Client.UI.Controls.Miscellaneous;
using Talrevan.Client.UI.MagicLibrary.Controls;
using Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	public abstract class AbstractListPanel : System.Windows.Forms.UserControl,IObserver,IRefresh
	{
		protected PageableSubject m_subject=null;
		protected Control m_listControl=null;

		protected Talrevan.Client.UI.Controls.Tab.ShadowTabControl m_TabControlList;
		private Talrevan.Client.UI.Controls.Miscellaneous.DoubleLine doubleLine;
		private Talrevan.Client.UI.Controls.RecordNavCtrl recordNavCtrl;
		protected Talrevan.Client.UI.Controls.Tab.ShadowTabPage m_tabPage;
		/// <summary>
		/// Read by InitializeComponent while the base constructor runs, before the subclass
		/// constructor body has run, so the override must already return a control by then.
		/// </summary>
		abstract protected Control ListControl{get;}
		public AbstractListPanel()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}
		#region 公有属性
		/// <summary>
		/// 左下角是否出现标志
		/// </summary>
		public bool IsShowBottomLeftImage
		{
			set
			{
				this.m_TabControlList.IsShowBottomLeftImage=value;
			}
		}

		#endregion
		#region 内部方法
		private void InitializeComponent()
		{
			this.doubleLine = new Talrevan.Client.UI.Controls.Miscellaneous.DoubleLine();
			this.recordNavCtrl = new Talrevan.Client.UI.Controls.RecordNavCtrl();
			this.m_TabControlList = new Talrevan.Client.UI.Controls.Tab.ShadowTabControl();
			this.m_tabPage = new Talrevan.Client.UI.Controls.Tab.ShadowTabPage();
			this.SuspendLayout();
			// 
			// m_TabControlList
			// 
			this.m_TabControlList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(233)), ((System.Byte)(237)));
			this.m_TabControlList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabControlList.IsShowBottomLeftImage = true;
			this.m_TabControlList.Location = new System.Drawing.Point(0, 0);
			this.m_TabControlList.Name = "m_TabControlList";
			this.m_TabControlList.HideTabsMode = Talrevan.Client.UI.MagicLibrary.Controls.TabControl.HideTabsModes.HideAlways;
			this.m_TabControlList.SelectedIndex = 0;
			this.m_TabControlList.Size = new System.Drawing.Size(416, 336);
			this.m_TabControlList.TabIndex = 0;
			this.m_TabControlList.TabPages.Add(this.m_tabPage);
			// 
			// m_tabPage
			// 
			this.m_tabPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
			this.m_tabPage.Controls.Add(this.recordNavCtrl);
			this.m_tabPage.Controls.Add(this.ListControl);
			this.m_tabPage.Controls.Add(this.doubleLine);
			this.m_tabPage.Location = new System.Drawing.Point(0, 0);
			this.m_tabPage.Name = "m_tabPage";
			this.m_tabPage.Size = new System.Drawing.Size(454, 325);
			this.m_tabPage.TabControl = this.m_TabControlList;
			this.m_tabPage.TabIndex = 0;
			// 
			// doubleLine
			// 
			this.doubleLine.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.doubleLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
			this.doubleLine.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.doubleLine.Location = new System.Drawing.Point(18, 297);
			this.doubleLine.Name = "doubleLine";
			this.doubleLine.Size = new System.Drawing.Size(429, 8);
			this.doubleLine.TabIndex = 1;
			// 
			// recordNavCtrl
			// 
			this.recordNavCtrl.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.recordNavCtrl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
			this.recordNavCtrl.Location = new System.Drawing.Point(212, 299);
			this.recordNavCtrl.Name = "recordNavCtrl";
			this.recordNavCtrl.Size = new System.Drawing.Size(224, 24);
			this.recordNavCtrl.Subject = null;
			this.recordNavCtrl.NavigationType = RecordNavCtrl.NavigationTypeEnum.PageNav;
			this.recordNavCtrl.TabIndex = 4;
			

			this.ListControl.Anchor =  (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.ListControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
			this.ListControl.Location=new Point(8,8);
			this.ListControl.Name = "listView";
			this.ListControl.Size = new System.Drawing.Size(438, 283);
			this.ListControl.TabIndex = 3;
			// 
			// _customizeListPanel
			// 
			this.Controls.Add(this.m_TabControlList);
			this.Name = "AbstractDetailPanel";
			this.Size = new System.Drawing.Size(416, 336);
			this.ResumeLayout(false);

		}
		#endregion
		#region IObserver Members

		public ISubject Subject
		{
			get
			{
				return m_subject;
			}
			set
			{
				// A value that is not a PageableSubject throws on the cast. Assigning the subject
				// already held skips ConfigureSubject, so observers are not wired twice.
				if(m_subject != (PageableSubject)value)
				{
					m_subject = (PageableSubject)value;
					this.ConfigureSubject ();		
				}
			}
		}
		virtual protected void ConfigureSubject ()
		{
			recordNavCtrl.Subject =m_subject;

			if(ListControl is IObserver )
			{
				((IObserver)ListControl).Subject = m_subject;
			}	
		}
		#endregion

		#region IRefresh Members

		public void Reload()
		{
			try
			{
				// Any exception is caught and dropped, including the one raised when no subject
				// has been set yet.
				m_subject.GetCurrentPage();
			}
			catch (Exception)
			{
			}
		}

		#endregion

		
	}
}
