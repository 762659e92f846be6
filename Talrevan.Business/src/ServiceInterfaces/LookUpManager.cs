using System;
using System.Collections;
using System.Data;

namespace Talrevan.Business.ServiceInterfaces
{
	/// <summary>
	/// 查找表: Provinces (ProvinceId, Name) and Citys (CityId, ProvinceId, Name), read once from the
	/// server.
	/// </summary>
	public sealed class LookUpManager
	{
		private static LookUpManager instance = new LookUpManager();
		private Hashtable tables = new Hashtable();

		private LookUpManager()
		{
		}

		public static LookUpManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The rows of the look-up table.
		/// </summary>
		public DataRowView[] GetLookUp(string tableName)
		{
			lock (tables)
			{
				DataTable table = (DataTable)tables[tableName];
				if (table == null)
				{
					table = Company.GetLookUp(tableName).Tables[tableName];
					tables[tableName] = table;
				}
				DataRowView[] rows = new DataRowView[table.Rows.Count];
				DataView view = new DataView(table);
				for (int i = 0; i < rows.Length; i++)
					rows[i] = view[i];
				return rows;
			}
		}

		/// <summary>
		/// The name of the province of the named city, or "" for an unknown city.
		/// </summary>
		public string GetProvinceByCity(string cityName)
		{
			foreach (DataRowView city in GetLookUp("Citys"))
				if (city["Name"].ToString() == cityName)
					foreach (DataRowView province in GetLookUp("Provinces"))
						if (province["ProvinceId"].Equals(city["ProvinceId"]))
							return province["Name"].ToString();
			return "";
		}
	}
}
