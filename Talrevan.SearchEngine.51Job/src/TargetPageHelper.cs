/*
 * Copies the selected query options for province, city and industry into the first company record.
 */
namespace Talrevan.SearchEngine._51Job
{
    public class TargetPageHelper : Core.TargetPageHelper
    {
        public TargetPageHelper()
        {
        }

        protected override void ProcessArea()
        {
            // Requires a first company entry and a selected option for each of these parameters.
            company.Companys[0].Province = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["province"].SelectedOption.Text;
            company.Companys[0].City = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["jobarea"].SelectedOption.Text;
        }


        protected override void CompanyDataProcess()
        {
            base.CompanyDataProcess();
            // This is assigned after the base step, so it replaces any industry value written
            // earlier.
            company.Companys[0].IndustryType = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["industrytype"].SelectedOption.Text;
        }
    }
}
