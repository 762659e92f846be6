using System;
using System.Data;
using System.Runtime.Serialization;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// 显示设置数据集: the tables come with the data from the server.
	/// </summary>
	[Serializable]
	public class CustomizeData : DataSet
	{
		public CustomizeData()
		{
		}

		protected CustomizeData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
