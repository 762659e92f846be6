using System;
using System.Data;

namespace Talrevan.Client.Pattern {
   /// <summary>
   /// 数据集接口。
   /// </summary>
   public interface ISubject {
		/// <summary>
		/// 当前选中项
		/// </summary>
		DataRowView CurrentItem { get; set; }
		/// <summary>
		/// 当前数据视图
		/// </summary>
		DataView CurrentView { get; set; }
      /// <summary>
      /// 是否已初始化
      /// </summary>
      bool IsInitialized{get;set;}

		/// <summary>
		/// 卸载当前数据集。
		/// </summary>
		void UnloadSubject();

		/// <summary>
		/// 初始化当前数据集。
		/// </summary>
		void InitializeSubject();
		/// <summary>
		/// 登载数据。
		/// </summary>
		void InitializeData();

		/// <summary>
		/// 数据集改变事件
		/// </summary>
		event EventHandler DataChanged;
		/// <summary>
		/// 数据集中指定数据改变事件
		/// </summary>
		event EventHandler ItemChanged;
   }
}
