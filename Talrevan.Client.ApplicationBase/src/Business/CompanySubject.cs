/*
 * Runs company searches for a paged list from the public filter fields and also loads, saves and
 * identifies single companies through the Company service. GetData fetches one page and writes the
 * total match count into m_recordCounter through the out argument. GetAllCompany runs the same
 * filters without paging. Both mark the result unchanged with AcceptChanges. On any exception,
 * both show the error in a message box and return an empty CompanyData instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.Pattern;
namespace Talrevan.Client.ApplicationBase.Business
{
	public class CompanySubject: PageableSubject
	{
		/// <summary>
		/// These filters are read on every query, so set them before paging or calling
		/// GetAllCompany.
		/// </summary>
		public string Keyword = string.Empty;
		public string FromWeb = string.Empty;

		public string Category = string.Empty;
		public string Province = string.Empty;
		public string City = string.Empty;
		public string StartDate = string.Empty;
		public string EndDate = string.Empty;


		protected override System.Data.DataSet GetData(int currentPageIndex)
        {
			try
			{	
				CompanyData companyData = Company.GetCompanys(Keyword,StartDate,EndDate,Category,Province,City,FromWeb,m_pageSize,currentPageIndex,out m_recordCounter);
                 companyData.AcceptChanges();
				return companyData ;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("数据查询出错,可能是数据量太大，请执行数据库性能优化后再重试！\r\n" + ex.Message,"异常",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return new CompanyData();
			}
		}
		public CompanyData  GetAllCompany()
        {
			try
			{	
				CompanyData companyData = Company.GetAllCompany(Keyword,StartDate,EndDate,Category,Province,City,FromWeb);
				companyData.AcceptChanges();
				return companyData ;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("数据查询出错,可能是数据量太大，请执行数据库性能优化后再重试！\r\n" + ex.Message,"异常",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return new CompanyData();
			}
		}
        public override Guid CurrentItemId 
		{
			get 
			{ if (CurrentItem != null)
				return(Guid)(CurrentItem["CompanyId"]);
			  // With no current row, callers get Guid.Empty rather than an exception.
			  return System.Guid.Empty;
		    }
		}
		public override DataView CurrentView 
		{ 
			get 
			{
				return base.CurrentView;
			}
			set 
			{
				base.CurrentView = value;
			}
		}
		public CompanySubject()
        {
		}
		protected override System.Data.DataRow GetItemById(Guid id)
        {
			return null ;
		}
		public override void InitializeData()
        {
		}
		public override System.Data.DataSet LoadData(Guid id)
        {
			return Company.GetCompanyById(id);
		}

        public override void Save(DataSet ds)
        {
            // Throws InvalidCastException if the data set is not a CompanyData.
            CompanyData companyData = (CompanyData)ds ;
            Company.Update(companyData);
        }

	}
}
