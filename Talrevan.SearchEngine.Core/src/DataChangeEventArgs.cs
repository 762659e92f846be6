/*
 * Carries one DataRow and an integer result value to the handlers of a data change. The
 * constructor sets both, and they are exposed read-only.
 */
using System;
using System.Data;
namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// 抓取表作修改可能结果的事件数据类
    /// </summary>
    public partial class DataChangeEventArgs : EventArgs
    {
        private DataRow row;

        /// <summary>
        /// 数据行
        /// </summary>
        public DataRow Row
        {
            get
            {
                return row;
            }
        }

        /// <summary>
        /// The 0 initializer is always replaced by the constructor argument.
        /// </summary>
        private int result = 0;

        /// <summary>
        /// 作修改的结果返回值
        /// </summary>
        public int Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="row">数据行对象</param>
        /// <param name="result">作修改的结果返回值</param>
        public DataChangeEventArgs(DataRow row, int result)
        {
            this.row = row;
            this.result = result;
        }
    }
}
