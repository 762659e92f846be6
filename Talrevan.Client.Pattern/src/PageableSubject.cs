/*
 * Adds page-by-page loading and record navigation to AbstractSubject. GetData(page) returns one
 * page of rows, which is wrapped into CurrentView. Record indexes are absolute across the whole
 * result, while view rows are relative to the loaded page. The record methods load another page
 * when the target record lies outside the loaded one, then set CurrentRecordIndex, which maps the
 * absolute index into the view, selects CurrentItem and raises PositionChanged. Page changes
 * update the first/last-page flags and raise PageIndexChanged. InitializeSubject must run first to
 * set the page size and the -1 not-loaded markers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Data;

namespace Talrevan.Client.Pattern {

   /// <summary>
   /// Subject抽象的可分页版本
   /// </summary>
   public abstract class PageableSubject:AbstractSubject {
      /// <summary>
      /// 每页行数
      /// </summary>
      protected int m_pageSize;
      /// <summary>
      /// 页尾标志
      /// </summary>
      protected bool m_isLastPage;
      /// <summary>
      /// 页首标志
      /// </summary>
      protected bool m_isFirstPage;
      /// <summary>
      /// 记录集首标志
      /// </summary>
      protected bool m_isFirstRecord;
      /// <summary>
      /// 记录集尾标志
      /// </summary>
      protected bool m_isLastRecord;
      /// <summary>
      /// 记录总数
      /// </summary>
      protected int m_recordCounter;
      /// <summary>
      /// 当前页
      /// </summary>
      protected int m_currentPageIndex;
      /// <summary>
      /// 总页数
      /// </summary>
      protected int m_pageCounter;
      /// <summary>
      /// 当前记录号
      /// </summary>
      protected int m_currentRecordIndex;

      /// <summary>
      /// 读取分页数据集
      /// </summary>
      /// <param name="currentPageIndex">数据集当前页</param>
      /// <returns>数据集</returns>
      protected abstract DataSet GetData(int currentPageIndex);

      /// <summary>
      /// 构造函数
      /// </summary>
      public PageableSubject(){}

      #region 属性

      /// <summary>
      /// 页尾标志
      /// </summary>
      public bool IsLastPage {
         get { return m_isLastPage; }
         set { m_isLastPage = value; }
      }
      /// <summary>
      /// 页首标志
      /// </summary>
      public bool IsFirstPage {
         get { return m_isFirstPage; }
         set { m_isFirstPage = value; }
      }
      /// <summary>
      /// 记录集首标志
      /// </summary>
      public bool IsFirstRecord {
         get { return m_isFirstRecord; }
         set { m_isFirstRecord = value; }
      }
      /// <summary>
      /// 记录集尾标志
      /// </summary>
      public bool IsLastRecord {
         get { return m_isLastRecord; }
         set { m_isLastRecord = value; }
      }
      /// <summary>
      /// 每页行数
      /// </summary>
      public int PageSize {
         get { return m_pageSize; }
         set { m_pageSize = value; }
      }
      /// <summary>
      /// 记录总数
      /// </summary>
      public int RecordCounter {
         get { return m_recordCounter; }
      }
      /// <summary>
      /// 页总数
      /// </summary>
      public int PageCounter {
         get { return m_pageCounter; }
      }
      /// <summary>
      /// 当前页
      /// </summary>
      public int CurrentPageIndex {
         get { return m_currentPageIndex; }
         set {
            // The setter also moves the record to the first row of the new page. Page 2 with 50
            // rows per page sets the record to 100, which selects view row 0 through
            // CurrentRecordIndex.
            if (m_currentPageIndex != value) {
               m_currentPageIndex = value;
               SetPageState();
               this.OnPageIndexChanged(EventArgs.Empty);
               // 联动当前记录
               this.CurrentRecordIndex = m_currentPageIndex * m_pageSize;
            }
         }
      }
      /// <summary>
      /// 当前记录
      /// </summary>
      public int CurrentRecordIndex {
         get { return m_currentRecordIndex; }
         set {
            if (m_currentRecordIndex != value)	{
               // SetRecordState clamps the value into 0..m_recordCounter-1 and sets the first/last
               // flags. The check below catches the -1 it leaves when the record count is 0.
               m_currentRecordIndex = value;
               SetRecordState();
               if (m_currentRecordIndex < 0)
                  m_currentRecordIndex = 0;
               // The view row is the absolute record minus the page's first record, so record 123
               // on page 2 with 50 per page is view row 23.
               if (CurrentView.Count > 0)
                  CurrentItem = CurrentView[m_currentRecordIndex - m_currentPageIndex * m_pageSize];
               // 空记录集
               else
                  CurrentItem = null;
               this.OnPositionChanged(EventArgs.Empty);
            }
         }
      }

      #endregion 属性

      /// <summary>
      /// 初始化分页数据集
      /// </summary>
      public override void InitializeSubject() {
         // Every count and index starts at -1 to mark nothing loaded. PageSize must stay nonzero
         // because each page load divides by it.
         m_pageSize = 50;      //缺省为50行/页
         m_isLastPage = false;
         m_isFirstPage = false;
         m_isFirstRecord = false;
         m_isLastRecord = false;
         m_recordCounter = -1;
         m_currentPageIndex = -1;      //尚未加载
         m_pageCounter = -1;      //尚未加载
         m_currentRecordIndex = -1;      //尚未加载
      }
      /// <summary>
      /// 重绑定当前查询结果
      /// </summary>
      public void Reset() {
         // Only counters and flags are reset; the loaded DataSet, the view and CurrentItem are
         // left as they are.
         InitializeSubject();
      }

      /// <summary>
      /// 读取首行记录
      /// </summary>
      public void GetFirstRecord() {
         //当前非首页，则读取首页数据
         if (m_isFirstPage == false)
            GetFirstPage();
         // This goes through the property, so when GetFirstPage has already put the record at 0
         // the setter sees no change and raises nothing more.
         CurrentRecordIndex = 0;
      }
      /// <summary>
      /// 读取下一行记录
      /// </summary>
      public void GetNextRecord() {
         //计算下一记录号
         int nextRecord = m_currentRecordIndex + 1;
         //如下一条记录是下页数据，则先读取下页数据
         if (nextRecord >= (m_currentPageIndex + 1) * m_pageSize
            && m_isLastPage == false)
            GetNextPage();
         // With 50 rows per page, at record 49 on page 0 nextRecord 50 reaches the page end and
         // page 1 is loaded, which already moves the record to 50, so this assignment changes
         // nothing. On the last page no load happens and SetRecordState holds the index at the
         // final record.
         CurrentRecordIndex = nextRecord;
      }
      /// <summary>
      /// 读取前一行记录
      /// </summary>
      public void GetPrevRecord() {
         //计算前一记录号
         int prevRecord = m_currentRecordIndex - 1;
         //如前一记录已是前一页数据,则先读取前页数据
         if (prevRecord < m_currentPageIndex * m_pageSize
            && m_isFirstPage == false)
            GetPrevPage();
         // At record 50 on page 1, prevRecord 49 is below the page start, so page 0 is loaded and
         // moves the record to 0. This assignment then moves it to 49, which is view row 49.
         CurrentRecordIndex = prevRecord;
      }
      /// <summary>
      /// 读取最后记录
      /// </summary>
      public void GetLastRecord() {
         //若当前没有读取最后页记录,则先读取最后页记录
         if (m_isLastPage == false)
            GetLastPage();
         // m_recordCounter - 1 is the absolute index of the final record; the setter maps it into
         // the last page's view.
         CurrentRecordIndex = m_recordCounter - 1;
      }
      /// <summary>
      /// 检查第一和最后记录
      /// </summary>
      void SetRecordState() {
         //设置到第一条
         if (m_currentRecordIndex <= 0) {
            // Clamping happens here, so callers may pass indexes that are out of range.
            m_currentRecordIndex = 0;
            m_isFirstRecord = true;
         }
         else
            m_isFirstRecord = false;
         //设置到最后一条
         if (m_currentRecordIndex >= m_recordCounter - 1) {
            // With m_recordCounter 0 this sets the index to -1 and marks it as both first and last
            // record.
            m_currentRecordIndex = m_recordCounter - 1;
            m_isLastRecord = true;
         }
         else
            m_isLastRecord = false;
      }

      /// <summary>
      /// 读取第一页
      /// </summary>
      public void GetFirstPage() {
         //读取数据库查询生成数据集
         m_dataSet = GetData(0);
         //计算总页数(equal (m_recordCounter + m_pageSize - 1) / m_pageSize)
         m_pageCounter = m_recordCounter / m_pageSize;
         // Ceiling division: 120 records at 50 per page gives 120/50 = 2 with remainder 20, so 3
         // pages, while 100 records gives exactly 2. Nothing in this class updates m_recordCounter
         // after InitializeSubject.
         m_pageCounter = (m_recordCounter % m_pageSize == 0) ? m_pageCounter : m_pageCounter + 1;
         //把数据集置入数据视图
         try{
            // If the DataSet is null or has no table, the exception is only written to the console
            // and the previous view stays in place.
            CurrentView = new DataView(m_dataSet.Tables[0]);
         }
         catch(Exception ex) {
            Console.WriteLine(ex.Message);
         }
         //重置当前页
         m_currentPageIndex = 0;       //记录下为第0页
         // The fields are set directly rather than through CurrentPageIndex and
         // CurrentRecordIndex, so the page state and both events are triggered by hand here.
         SetPageState();
         this.OnPageIndexChanged(EventArgs.Empty);
         //重置当前记录
         m_currentRecordIndex = 0;     //当前记录下为第0条
         // Row 0 of page 0 is record 0; an empty view leaves no item selected.
         CurrentItem = (CurrentView.Count > 0) ? CurrentView[0] : null;
         this.OnPositionChanged(EventArgs.Empty);
      }
      /// <summary>
      /// 读取下一页数据
      /// </summary>
      public void GetNextPage() {
         // No upper bound is applied here; GetNextRecord checks IsLastPage before calling.
         int nextPageNo = m_currentPageIndex + 1;
         //读取数据库查询生成数据集
         m_dataSet = GetData(nextPageNo);
         m_pageCounter = m_recordCounter / m_pageSize;
         m_pageCounter = (m_recordCounter % m_pageSize == 0) ? m_pageCounter : m_pageCounter + 1;
         try {
            // A missing table leaves the previous view in place, yet the page index below still
            // advances.
            CurrentView = new DataView(m_dataSet.Tables[0]);
         }
         catch {
            // 下页无数据
         }
         //重置当前页
         CurrentPageIndex = nextPageNo;       //记录进下一页
      }
      /// <summary>
      /// 读取前一页数据
      /// </summary>
      public void GetPrevPage() {
         // The index is clamped to page 0, so calling this on the first page reloads page 0.
         int prevPageNo = m_currentPageIndex - 1;
         //前页为第0页(基线)
         if (prevPageNo < 0)
            prevPageNo = 0;
         //读取数据库查询生成数据集
         m_dataSet = GetData(prevPageNo);
         m_pageCounter = m_recordCounter / m_pageSize;
         m_pageCounter = (m_recordCounter % m_pageSize == 0) ? m_pageCounter : m_pageCounter + 1;
         try
         {
            CurrentView = new DataView(m_dataSet.Tables[0]);
         }
         catch {
            // 上页无数据
         }
         //重置当前页
         CurrentPageIndex = prevPageNo;    //记录进前一页
      }
      /// <summary>
      /// 读取末页数据
      /// </summary>
      public void GetLastPage() {
         // This uses the page count from the previous load, while the final CurrentPageIndex uses
         // the count recomputed after this load.
         int lastPageNo = m_pageCounter - 1;
         //读取数据库查询生成数据集
         m_dataSet = GetData(lastPageNo);
         //计算总页数
         m_pageCounter = m_recordCounter / m_pageSize;
         m_pageCounter = (m_recordCounter % m_pageSize == 0) ? m_pageCounter : m_pageCounter + 1;
         try
         {
            CurrentView = new DataView(m_dataSet.Tables[0]);
         }
         catch {
            // 末页无数据
         }
         //重置当前页
         CurrentPageIndex = m_pageCounter - 1;    //当前为末页
      }
      /// <summary>
      /// 重读当前页数据（用于数据库中插入或删除数据导致的数据集可能变更）
      /// </summary>
      public void GetCurrentPage() {
         //读取数据库查询生成数据集
         m_dataSet = GetData(m_currentPageIndex);
         m_pageCounter = m_recordCounter / m_pageSize;
         m_pageCounter = (m_recordCounter % m_pageSize == 0) ? m_pageCounter : m_pageCounter + 1;
         // 删除数据时，可能导致当前页号大于总页数
         if (m_currentPageIndex >= m_pageCounter) {
            // At 50 per page, 101 records make 3 pages. Deleting one leaves 100 records and 2
            // pages, so page index 2 is pulled back to 1 and that page is fetched again.
            m_currentPageIndex = m_pageCounter - 1;
            m_dataSet = GetData(m_currentPageIndex);
         }
         //把数据集置入数据视图
         CurrentView = new DataView(m_dataSet.Tables[0]);
         //重置当前页
         SetPageState();
         this.OnPageIndexChanged(EventArgs.Empty);
         // 页变更并不改变记录位置
         SetRecordState();

         //恢复原来的记录
         try{
            // The previously selected row is found again by primary key using the subclass's
            // CurrentItemId. Find throws when the table has no primary key, which lands in the
            // catch.
            DataRow row = this.CurrentView.Table.Rows.Find(
               new object[]{this.CurrentItemId});
            if(row != null) {
               int index = 0;
               foreach (DataRowView view in this.CurrentView) {
                  if(view.Row == row) {
                     // Absolute record = page start + view position, so page 1, view row 7, 50 per
                     // page gives 57.
                     m_currentRecordIndex = m_currentPageIndex * m_pageSize + index;
                     this.CurrentItem = this.CurrentView[index];
                     break;
                  }
                  index ++;
               }
            }
            else {
               // When the selected row is no longer on this page, selection falls back to the
               // page's first row.
               m_currentRecordIndex = m_currentPageIndex * m_pageSize;
               this.CurrentItem = (this.CurrentView.Count > 0) ? this.CurrentView[0] : null;
            }
         }
         catch{
            // Any lookup failure also falls back to the first row, or to none on an empty view.
            m_currentRecordIndex = m_currentPageIndex * m_pageSize;
            this.CurrentItem = (this.CurrentView.Count > 0) ? this.CurrentView[0] : null;
         }
         finally{
            // This runs on every path, so the index is clamped against the new record count and
            // listeners get PositionChanged exactly once.
            SetRecordState();
            this.OnPositionChanged(EventArgs.Empty);
         }
      }
      /// <summary>
      /// 设置当前页标志
      /// </summary>
      void SetPageState() {
         //设置到末页
         if (m_currentPageIndex < m_pageCounter - 1)
            m_isLastPage = false;
         else
            m_isLastPage = true;
         //设置到首页
         if (m_currentPageIndex <= 0)
            m_isFirstPage = true;
         else
            m_isFirstPage = false;
      }

      /// <summary>
      /// 页改变事件
      /// </summary>
      public event EventHandler PageIndexChanged {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add {
            this.m_pageIndexChanged += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove {
            this.m_pageIndexChanged -= value;
         }
      }

      /// <summary>
      /// 位置改变事件
      /// </summary>
      public event EventHandler PositionChanged {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add {
            this.m_positionChanged += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove {
            this.m_positionChanged -= value;
         }
      }

      /// <summary>
      /// Backing delegates for the two paging events; the Synchronized accessors lock on this
      /// instance while combining them.
      /// </summary>
      private EventHandler m_pageIndexChanged;
      private EventHandler m_positionChanged;

      /// <summary>
      /// Raises the <see cref="PageIndexChanged"/> event.
      /// </summary>
      protected virtual void OnPageIndexChanged(EventArgs e) {
         if (this.m_pageIndexChanged != null) {
            this.m_pageIndexChanged(this, e);
         }
      }

      /// <summary>
      /// Raises the <see cref="PositionChanged"/> event.
      /// </summary>
      protected virtual void OnPositionChanged(EventArgs e) {
         if (this.m_positionChanged != null) {
            this.m_positionChanged(this, e);
         }
      }

   }
}
