using System;

namespace Talrevan.Client.Pattern
{
   /// <summary>
   /// ISubject的观察者端接口。
   /// </summary>
	public interface IObserver
	{
      /// <summary>
      /// 包含的数据集
      /// </summary>
      ISubject Subject{get;set;}
	}
}
