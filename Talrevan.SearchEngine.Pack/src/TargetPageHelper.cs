/*
 * Adjusts page handling for one site. After the base content is prepared, a page that contains a
 * marker cell is fetched again from a free supplier path, using the encoding of the common page.
 * Area fields are filled from the current query instead of from the page.
 */
using System;
using System.Text;

using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Pack
{
    public class TargetPageHelper : Talrevan.SearchEngine.Core.TargetPageHelper
    {
        public TargetPageHelper()
        { 
        }

        private void RetrieveCompanyProfile()
        { 
        }

        protected override string PrepareContent(ref TargetUrlGroup url)
        {
            string content = base.PrepareContent(ref url);

            // On a match, the url group is switched to the common page id and its path is
            // rewritten. Because url is passed by ref, the caller sees these changes.
            string keyWord = "bgcolor='#CCCCCC'>商业机会</td>";
            if (content.IndexOf(keyWord) != -1)
            {
                url.PageId = "common";
                // Only the first target URL is rewritten and fetched. For example, .../supplier/x
                // becomes .../supplier/free/x.
                url.TargetUrls[0].Path = url.TargetUrls[0].Path.Replace("/supplier/", "/supplier/free/");
                TargetPage tp = this.SearchEngine.TargetWeb.TargetPages[url.PageId];
                string encoding = tp.Encoding;

                WebCatcher wc = new WebCatcher();
                string s = wc.GetPage(url.TargetUrls[0].Path, url.TargetUrls[0].Method, url.TargetUrls[0].PostData, encoding);

                // Double quotes become single quotes, and the wide space, colon and comma become
                // their ASCII forms, so later matching sees one form.
                s = s.Replace("\"", "'").Replace("　", " ").Replace("：", ":").Replace("，", ",");
                content = s;
            }
            return content;
        }

        protected override void ProcessArea()
        {
            // Only the first company entry is set. Its values come from the selected option text
            // of the query parameters.
            company.Companys[0].Province = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["Province"].SelectedOption.Text;
            company.Companys[0].City = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["City"].SelectedOption.Text;

        }
    }
}
