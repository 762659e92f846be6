/*
 * Keeps one process-wide list of ISubject objects built from an add-in tree path and hands them
 * out by type. GetSubject resolves a type to the first matching subject in list order and caches
 * that pairing. On first request it loads the subject's data through InitializeData and sets
 * IsInitialized, so later requests skip the load.
 */
using System;
using System.Collections;

namespace Talrevan.Client.Pattern {
   /// <summary>
   /// Subject集合管理器。
   /// </summary>
	public sealed class SubjectManager
	{
      /// <summary>
      /// 静态唯一实例
      /// </summary>
      public readonly static SubjectManager Subjects = new SubjectManager();
      /// <summary>
      /// The constructor is private, so the static Subjects field is the only instance.
      /// </summary>
      private SubjectManager() {}

      /// <summary>
      /// 集合
      /// </summary>
      private ArrayList subjectList = new ArrayList();
      /// <summary>
      /// 散列表
      /// </summary>
      private Hashtable subjectsHashtable = new Hashtable();

      /// <summary>
      /// 按数据路径初始化所有数据集
      /// </summary>
      public void InitializeSubjectsSubsystem(string subjectsPath) {
         // Builds every child of the tree node, passing this manager, and casts the result to
         // ISubject[]. The loop then calls InitializeSubject on every subject in the list,
         // including any added earlier.
         this.AddSubjects(
            (ISubject[])Talrevan.Client.Core.AddIns.AddInTreeSingleton.AddInTree.GetTreeNode(subjectsPath)
            .BuildChildItems(this).ToArray(typeof(ISubject)));
  			foreach(ISubject subject in subjectList) {
				subject.InitializeSubject();
			}
      }

      /// <summary>
      /// 卸载所有数据集
      /// </summary>
      public void UnloadAllSubjects() {
         foreach(ISubject subject in subjectList) {
				subject.UnloadSubject();
			}
      }

      /// <summary>
      /// 加入数据集
      /// </summary>
      /// <param name="subject">数据集</param>
      public void AddSubject(ISubject subject) {
			// There is no duplicate check, so adding the same subject twice keeps both entries.
			subjectList.Add(subject);
		}

      /// <summary>
      /// 从数组中增加数据集
      /// </summary>
      public void AddSubjects(ISubject[] subjects) {
         foreach(ISubject newSubject in subjects)
				AddSubject(newSubject);
      }

      /// <summary>
      /// 判断是否为指定数据集类型
      /// </summary>
      /// <param name="type">指定类型</param>
      /// <param name="subject">数据集对象</param>
      /// <returns>是否成立</returns>
      private bool IsInstanceOfType(Type type, ISubject subject) {
         Type subjectType = subject.GetType();
         // 查找接口
         Type[] interfaceTypes = subjectType.GetInterfaces();
         // Only the exact type matches: an implemented interface, the subject's own class or one
         // of its base classes. typeof(object) is never matched because the walk stops before it.
         foreach (Type intType in interfaceTypes)
            if (intType == type) return true;
         // 查找继承
         while (subjectType != typeof(object)) {
            if (type == subjectType) return true;
            subjectType = subjectType.BaseType;
         }
         return false;
      }

      /// <summary>
      /// 获取指定类型的数据集对象
      /// </summary>
      /// <param name="subjectType">类型</param>
      /// <returns>数据集</returns>
      public ISubject GetSubject(Type subjectType) {
         // The cache key is the requested type, so asking by interface and asking by class create
         // two entries for the same subject.
         ISubject retSubject =
            (ISubject)subjectsHashtable[subjectType];
         if (retSubject != null) {
            if (!retSubject.IsInitialized) {
               retSubject.InitializeData();
               retSubject.IsInitialized = true;
            }
            return retSubject;
         }
         else {
            foreach (ISubject subject in subjectList)
               if (IsInstanceOfType(subjectType, subject)) {
                  subjectsHashtable[subjectType] = subject;
                  if (!subject.IsInitialized) {
                     subject.InitializeData();
                     subject.IsInitialized = true;
                  }
                  return subject;
               }
            // When no subject matches, null is returned and nothing is cached, so the list is
            // scanned again on the next call.
            return null;
         }
      }

	}
}
