/*
 * A tab page that remembers which entity it shows and whether it needs updating. Setting a new
 * entity id marks the page dirty. Its content panel is kept as the page's hosted Control, and
 * every change to the page's back color is copied onto that control.
 */
using System;

using System.Windows.Forms;

using Talrevan.Client.UI;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.UI.Controls.Tab;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	public class AbstractTabPage:ShadowTabPage
	{
		protected Guid m_entityIdentity = Guid.Empty;
		protected bool m_isDirty=false;
		
		public AbstractTabPage()
		{	
			this.BackColorChanged += new EventHandler (AbstractTabPage_BackColorChanged);
		}
		#region 公有属性

		/// <summary>
		/// 相关的实体ID
		/// </summary>
		public Guid EntityIdentity
		{
			get
			{
				return this.m_entityIdentity;
			}
			set
			{
				// Assigning the id already held leaves IsDirty as it was. Only a different id sets
				// it to true.
				if(this.m_entityIdentity!=value)
				{
					this.m_entityIdentity = value;
					this.m_isDirty = true;
				}
			}
		}
		/// <summary>
		/// 是否是'脏'的页面,'脏'的页面可以更新
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return this.m_isDirty;
			}
			set
			{
				this.m_isDirty=value;
			}
		}

		public virtual AbstractPagePanel ContentPanel
		{
			set
			{
				this.Control = value;
			}
			get
			{
				return (AbstractPagePanel)this.Control;
			}
		}
		#endregion

		#region 内部方法

		private void AbstractTabPage_BackColorChanged (object sender, EventArgs e)
		{
			// Keeps the hosted content panel's background the same as the page's.
			Control.BackColor = this.BackColor;
		}
		#endregion

	}
}
