/*
 * Typed data set of companies: one Companys table of twenty columns, with CompanyId as primary
 * key, eighteen text columns and CreateDate. The table's overrides make each row it builds a
 * CompanysRow, so the indexer's cast and the row's properties work on new, loaded and copied rows
 * alike. Text getters turn a missing value into null, but CompanyId must be set before it is read.
 * Both constructors add the table the same way, so serialized data lands in the typed table.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// 企业数据集: one table Companys keyed by CompanyId.
	/// </summary>
	[Serializable]
	public class CompanyData : DataSet
	{
		/// <summary>
		/// Set once in each constructor; Companys returns it without looking the table up by name.
		/// </summary>
		private CompanysDataTable tableCompanys;

		public CompanyData()
		{
			this.DataSetName = "CompanyData";
			this.tableCompanys = new CompanysDataTable();
			this.Tables.Add(this.tableCompanys);
		}

		/// <summary>
		/// Reads the rows into the typed table, which the base constructor would make untyped.
		/// </summary>
		protected CompanyData(SerializationInfo info, StreamingContext context) : base(info, context, false)
		{
			this.DataSetName = "CompanyData";
			this.tableCompanys = new CompanysDataTable();
			this.Tables.Add(this.tableCompanys);
			// Must run after the table is added, so the serialized rows fill the Companys table
			// that is already there.
			this.GetSerializationData(info, context);
		}

		public CompanysDataTable Companys
		{
			get { return this.tableCompanys; }
		}

		/// <summary>
		/// 企业表
		/// </summary>
		public class CompanysDataTable : DataTable
		{
			/// <summary>
			/// Column order is CompanyId, then these eighteen in the order listed, then CreateDate.
			/// </summary>
			private static readonly string[] StringColumns = new string[] {
				"FullName", "Address", "PostalCode", "City", "Province", "Person", "Phone", "MobilePhone", "Fax",
				"EmailAddress", "Web", "Description", "IndustryType", "IndustryType1", "Url", "Method", "PostData", "FromWeb" };

			public CompanysDataTable() : base("Companys")
			{
				this.Columns.Add("CompanyId", typeof(Guid));
				foreach (string name in StringColumns)
					this.Columns.Add(name, typeof(string));
				this.Columns.Add("CreateDate", typeof(DateTime));
				// Adding a second row with an existing CompanyId throws a ConstraintException, and
				// the key column takes no DBNull once the row is in the table.
				this.PrimaryKey = new DataColumn[] { this.Columns["CompanyId"] };
			}

			public CompanysRow this[int index]
			{
				get { return (CompanysRow)this.Rows[index]; }
			}

			public int Count
			{
				get { return this.Rows.Count; }
			}

			/// <summary>
			/// Together with NewRowFromBuilder this makes NewRow and loaded rows CompanysRow;
			/// CreateInstance keeps Clone and Copy typed.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(CompanysRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CompanysRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new CompanysDataTable();
			}
		}

		/// <summary>
		/// 企业; a text column that holds no value reads as null.
		/// </summary>
		public class CompanysRow : DataRow
		{
			internal CompanysRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// A DBNull value fails the as-cast and comes back as null, e.g. a company with no fax
			/// gives Fax == null.
			/// </summary>
			private string Text(string column)
			{
				return this[column] as string;
			}

			/// <summary>
			/// Unlike the text properties, reading this on a new row whose id was never set casts
			/// DBNull to Guid and throws InvalidCastException.
			/// </summary>
			public Guid CompanyId { get { return (Guid)this["CompanyId"]; } set { this["CompanyId"] = value; } }
			public string FullName { get { return Text("FullName"); } set { this["FullName"] = value; } }
			public string Address { get { return Text("Address"); } set { this["Address"] = value; } }
			public string PostalCode { get { return Text("PostalCode"); } set { this["PostalCode"] = value; } }
			public string City { get { return Text("City"); } set { this["City"] = value; } }
			public string Province { get { return Text("Province"); } set { this["Province"] = value; } }
			public string Person { get { return Text("Person"); } set { this["Person"] = value; } }
			public string Phone { get { return Text("Phone"); } set { this["Phone"] = value; } }
			public string MobilePhone { get { return Text("MobilePhone"); } set { this["MobilePhone"] = value; } }
			public string Fax { get { return Text("Fax"); } set { this["Fax"] = value; } }
			public string EmailAddress { get { return Text("EmailAddress"); } set { this["EmailAddress"] = value; } }
			public string Web { get { return Text("Web"); } set { this["Web"] = value; } }
			public string Description { get { return Text("Description"); } set { this["Description"] = value; } }
			public string IndustryType { get { return Text("IndustryType"); } set { this["IndustryType"] = value; } }
			public string IndustryType1 { get { return Text("IndustryType1"); } set { this["IndustryType1"] = value; } }
			public string Url { get { return Text("Url"); } set { this["Url"] = value; } }
			public string Method { get { return Text("Method"); } set { this["Method"] = value; } }
			public string PostData { get { return Text("PostData"); } set { this["PostData"] = value; } }
			public string FromWeb { get { return Text("FromWeb"); } set { this["FromWeb"] = value; } }
		}
	}
}
