/*
 * A detail panel for a company that adds only a fixed title string.
 */
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Components;
namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	public class CompanyDetailPanel:AbstractDetailPanel
	{
		public CompanyDetailPanel()
		{
			
		}

		public override string Title
		{
			get
			{
				return "公司信息";
			}
		}
	}
}
