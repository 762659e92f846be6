/*
 * Holds a DataSet and a DataView for one data source and tracks the selected row. It raises
 * DataChanged when the view is replaced and ItemChanged when the selected row is replaced.
 * Subclasses supply loading, saving and lookup by id. FindItem first tries the primary key of the
 * set's first table and falls back to the subclass's GetItemById. IsInitialized is only a flag
 * here; whoever calls InitializeData sets it.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace Talrevan.Client.Pattern {
   /// <summary>
   /// Subject的抽象实现。
   /// </summary>
   public abstract class AbstractSubject:ISubject
   {
      /// <summary>
      /// Filled by subclasses; FindItem searches only its first table.
      /// </summary>
      protected DataSet m_dataSet = null;
      protected bool m_isInitialized = false;
      public AbstractSubject() {}

      /// <summary>
      /// 查找Item在数据集中的索引位置
      /// </summary>
      public int FindItemIndex(DataRowView view) {
         // The position is zero-based in the current view's order, so a match on the third row
         // returns 2. Rows are compared by the underlying DataRow, so a different DataRowView
         // wrapping the same row still matches. CurrentView must be set before this is called.
         int index = -1;
         foreach (DataRowView currentItem in this.CurrentView) {
            if (currentItem.Row == view.Row) {
               ++ index;
               return index;
            }
            ++ index;
         }
         // Not in the current view.
         return -1;
      }

      /// <summary>
      /// 查找id对应的Item
      /// </summary>
      public virtual DataRow FindItem(Guid id) {
         DataRow item = null;
         try {
            // Rows.Find needs the table to have a primary key. Any exception it throws is
            // swallowed, so the lookup falls through to GetItemById.
            if (m_dataSet != null && m_dataSet.Tables.Count > 0)
               item = m_dataSet.Tables[0].Rows.Find(new object[]{id});
            if (item != null) {
               return item;
            }
         }
         catch {}
         if (item == null)
            return this.GetItemById(id);
         return null;
      }

      #region 属性

      /// <summary>
      /// 当前绑定的数据视图
      /// </summary>
      protected DataView m_dataView = null;
      /// <summary>
      /// 当前绑定的数据视图
      /// </summary>
      public virtual DataView CurrentView {
         get { return m_dataView; }
         set {
            // Views are compared by reference, so assigning the same view again raises no
            // DataChanged.
            if (m_dataView != value) {
               m_dataView = value;
               this.OnDataChanged(EventArgs.Empty);
            }
         }
      }
      /// <summary>
      /// 当前绑定的数据集的初始化状态
      /// </summary>
      public bool IsInitialized {
         get { return m_isInitialized; }
         set { m_isInitialized = value; }
      }
      /// <summary>
      /// 当前可选定对象
      /// </summary>
      protected DataRowView m_currentItem = null;
      /// <summary>
      /// 当前可选定对象
      /// </summary>
      public DataRowView CurrentItem {
         get { return m_currentItem; }
         set {
            // ItemChanged fires only for a different DataRowView reference; selecting the same one
            // again is silent.
            if (m_currentItem != value) {
               m_currentItem = value;
               this.OnItemChanged(EventArgs.Empty);
            }
         }
      }

      #endregion 属性

      /// <summary>
      /// 卸载数据集
      /// </summary>
      public void UnloadSubject() {
      }

      /// <summary>
      /// 初始化数据集
      /// </summary>
      public abstract void InitializeSubject();
      /// <summary>
      /// 登载数据集
      /// </summary>
      public abstract void InitializeData();

      /// <summary>
      /// 按Id查找（不抛出异常）
      /// </summary>
      protected abstract DataRow GetItemById(Guid id);

      /// <summary>
      /// 读取固定条件的数据集
      /// </summary>
      public abstract DataSet LoadData(Guid id);
      /// <summary>
      /// 读取当前数据的Id
      /// </summary>
      public abstract Guid CurrentItemId{get;}
      /// <summary>
      /// 保存数据改变
      /// </summary>
      public abstract void Save(DataSet ds);

      /// <summary>
      /// 数据改变事件
      /// </summary>
      public event EventHandler DataChanged {
         // Synchronized locks on this instance, so adding and removing handlers are serialized per
         // subject.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add {
            this.m_dataChanged += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove {
            this.m_dataChanged -= value;
         }
      }

      /// <summary>
      /// 位置改变事件
      /// </summary>
      public event EventHandler ItemChanged {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add {
            this.m_itemChanged += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove {
            this.m_itemChanged -= value;
         }
      }

      private EventHandler m_dataChanged;
      private EventHandler m_itemChanged;

      /// <summary>
      /// Raises the <see cref="DataChanged"/> event.
      /// </summary>
      protected virtual void OnDataChanged(EventArgs e) {
         // With no handler attached the event is simply not raised.
         if (this.m_dataChanged != null) {
            this.m_dataChanged(this, e);
         }
      }

      /// <summary>
      /// Raises the <see cref="ItemChanged"/> event.
      /// </summary>
      protected virtual void OnItemChanged(EventArgs e) {
         if (this.m_itemChanged != null) {
            this.m_itemChanged(this, e);
         }
      }
   }
}
