using System;
using System.Data;
using System.Runtime.Serialization;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// 行业数据集: the tables come with the data from the server.
	/// </summary>
	[Serializable]
	public class IndustryData : DataSet
	{
		public IndustryData()
		{
		}

		protected IndustryData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
