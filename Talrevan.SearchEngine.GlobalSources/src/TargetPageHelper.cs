/*
 * Post-processes scraped company data. After base handling, it extracts email addresses from the
 * contact person text and copies the selected first- and second-level category names into the
 * industry fields. It also replaces line breaks and non-breaking spaces with spaces and removes
 * tabs in fetched HTML before parsing.
 */
using System;
using System.Collections.Generic;




using Talrevan.Business.Application.Entities;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;


namespace Talrevan.SearchEngine.GlobalSources
{
    public class TargetPageHelper : Talrevan.SearchEngine.Core.TargetPageHelper
    {
        public TargetPageHelper()
        {

        }

        /// <summary>
        /// 数据加工处理
        /// </summary>
        protected override void CompanyDataProcess()
        {
            base.CompanyDataProcess();
            // Loose email pattern made of a local part, "@", then domain labels and a
            // dot-separated suffix, matched case-insensitively.
            string strRegex= @"[0-9a-zA-Z|_]+([-+.]\w+)*@[0-9a-zA-Z]+([-.][0-9a-zA-Z]+)*" +
                "\\.[0-9a-zA-Z]+([-.][0-9a-zA-Z]+)*";
            System.Text.RegularExpressions.Regex EMailRe = new System.Text.RegularExpressions.Regex(strRegex,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            try
            {
                // Only the first company entry is used. Any exception during extraction is
                // swallowed, and the category assignments below still run.
                System.Text.RegularExpressions.MatchCollection mc = EMailRe.Matches(company.Companys[0].Person);
                System.Collections.IEnumerator mie = mc.GetEnumerator();
                while (mie.MoveNext()&&mie.Current!=null)
                {
                    System.Text.RegularExpressions.Match m =
                        (System.Text.RegularExpressions.Match)mie.Current;
                    if (company.Companys[0].EmailAddress.Length == 0)
                        company.Companys[0].EmailAddress = m.Value;
                    else if (company.Companys[0].EmailAddress.ToLower().IndexOf(m.Value.ToLower()) == -1)
                        company.Companys[0].EmailAddress += ";" + m.Value;
                }
            }
            catch
            {

            }
            //主营类别
            company.Companys[0].IndustryType = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["FirstClass"].SelectedOption.Text;

            company.Companys[0].IndustryType1 = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["SecondClass"].SelectedOption.Text;

        }

        /// <summary>
        /// 准备获取的网页内容
        /// </summary>
        /// <returns>字符串内容</returns>
        protected override string PrepareContent(ref TargetUrlGroup url)
        {
            //获取网页
            string html= base.PrepareContent(ref url);
            //替换去除中间的<BR>分布
            html = html.Replace("<br>", " ").Replace("&nbsp;", " ").Replace("\t", "");
            return html;
        }
    }
}
