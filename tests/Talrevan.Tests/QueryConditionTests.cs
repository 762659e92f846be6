/*
 * Loads a query condition from inline XML and checks the query strings that Next yields: one for
 * each province with each city belonging to it, then null until Reset.
 */
using System;
using System.Xml;
using Xunit;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.Tests
{
	public class QueryConditionTests
	{
		private static QueryCondition Load()
		{
			XmlDocument doc = new XmlDocument();
			// kw is a single value, encoded and upper-cased. prov has two options. city is a sub
			// parameter whose options are picked by their main attribute matching prov, and it is
			// lower-cased. provName copies prov's text. page is marked ignore and never appears in
			// the output.
			doc.LoadXml("<queryCondition identity='q' action='http://www.jobs.example/s.asp'>"
				+ "<parameter name='kw' iterateMode='None' caseMode='Upper'>电子</parameter>"
				+ "<parameter name='prov' encoding='' caseMode='None'><option value='gd'>广东</option><option value='js'>江苏</option></parameter>"
				+ "<parameter name='city' type='sub' relation='prov' encoding='' caseMode='Lower'>"
				+ "<option main='gd' value='SZ'>深圳</option><option main='gd' value='GZ'>广州</option><option main='js' value='NJ'>南京</option></parameter>"
				+ "<parameter name='provName' equal='prov' equalType='ByText' encoding='' caseMode='None'></parameter>"
				+ "<parameter name='page' ignore='true'>1</parameter>"
				+ "</queryCondition>");
			QueryCondition condition = new QueryCondition();
			condition.Load(doc.DocumentElement);
			return condition;
		}

		[Fact]
		public void NextGivesEachCombinationThenNull()
		{
			QueryCondition condition = Load();
			// 电子 in gb2312, upper case; the sub parameter draws the cities of the selected province.
			Assert.Equal("kw=%B5%E7%D7%D3&prov=gd&city=sz&provName=广东", condition.Next());
			// gd has two cities and js one, so there are three strings in all. SZ and GZ appear
			// lower-cased.
			Assert.Equal("kw=%B5%E7%D7%D3&prov=gd&city=gz&provName=广东", condition.Next());
			Assert.Equal("kw=%B5%E7%D7%D3&prov=js&city=nj&provName=江苏", condition.Next());
			// Once every combination is used, Next keeps returning null.
			Assert.Null(condition.Next());
			Assert.Null(condition.Next());

			condition.Reset();
			// After Reset, SetFixed pins prov to 江苏/js, so only its single city, nj, is produced.
			condition.Parameters["prov"].SetFixed("江苏", "js");
			Assert.Equal("kw=%B5%E7%D7%D3&prov=js&city=nj&provName=江苏", condition.Next());
			Assert.Null(condition.Next());
		}
	}
}
