/*
 * Fills in the first scraped company's industry type and cleans its Person text, then hands off to
 * the base processing.
 */
using System;

namespace Talrevan.SearchEngine.Ecteema
{
	public class TargetPageHelper : Core.TargetPageHelper
	{
		public TargetPageHelper()
		{
		}

		private void RetrieveCompanyProfile()
		{
		}

        protected override void CompanyDataProcess()
        {
            this.company.Companys[0].IndustryType = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["L"].SelectedOption.Text;
            // Removes tabs, spaces and line breaks; Person must not be null here.
            this.company.Companys[0].Person = this.company.Companys[0].Person.Replace("\t", "").Replace(" ", "").Replace("\r", "").Replace("\n", "");
            base.CompanyDataProcess();
        }
	}
}
