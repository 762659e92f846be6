/*
 * Forms the first search URL by appending the selected second-level category value, unchanged, to
 * the current query's action URL. The incoming query parameter is not used.
 */
using System;


using Talrevan.SearchEngine.Core.Components;
using Talrevan.SearchEngine.Core;
namespace Talrevan.SearchEngine.GlobalSources
{
    public class QueryHelper:Talrevan.SearchEngine.Core.QueryHelper
    {
        public QueryHelper()
        {

        }

        /// <summary>
        ///  准备查询的Url
        /// </summary>
        protected override string PrepareQueryAction(string queryParameter)
        {
            //在此加入行业分类的条件
            string url = this.SearchEngine.TargetWeb.CurrentQueryCondition.Action;

            string secondClass = this.SearchEngine.TargetWeb.CurrentQueryCondition.Parameters["SecondClass"].SelectedOption.Value;

            url += secondClass;

            //构造数据
            return url;
        }
    }
}
