/*
 * A content page for one company, rendered with Company.htm and using its own context-menu path.
 * GetData loads that company's data set by the entity id the panel holds.
 */
using System.Data;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	/// <summary>
	/// 公司资料相关内容
	/// </summary>
	public class CompanyContentPagePanel:AbstractContentPagePanel
	{
		public CompanyContentPagePanel()
		{
			this.m_htmlPage = "Company.htm";
			this.menuPath="/System/ContextMenu/CompanyContentPagePanel";
		}

		public override DataSet GetData()
		{
			return Company.GetCompanyById(this.m_entityId) ;
		}
	}
}
