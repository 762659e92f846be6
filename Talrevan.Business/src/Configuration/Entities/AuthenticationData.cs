/*
 * Typed data set for a signed-in user: a Users table of UserId and seven text columns, and a Roles
 * table of one RoleName column. Rows are read-only through their properties, which return null for
 * a missing text value. The Users and Roles properties find their tables by name on each call and
 * cast them. This relies on both constructors adding the typed tables under those names before any
 * data is read in.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Entities
{
	/// <summary>
	/// 用户认证数据集: the user (Users) and the names of its roles (Roles).
	/// </summary>
	[Serializable]
	public class AuthenticationData : DataSet
	{
		public AuthenticationData()
		{
			this.DataSetName = "AuthenticationData";
			this.Tables.Add(new UsersDataTable());
			this.Tables.Add(new RolesDataTable());
		}

		/// <summary>
		/// Reads the rows into the typed tables, which the base constructor would make untyped.
		/// </summary>
		protected AuthenticationData(SerializationInfo info, StreamingContext context) : base(info, context, false)
		{
			this.DataSetName = "AuthenticationData";
			this.Tables.Add(new UsersDataTable());
			this.Tables.Add(new RolesDataTable());
			// Comes after both tables exist, so the serialized rows fill the typed tables rather
			// than new untyped ones.
			this.GetSerializationData(info, context);
		}

		public UsersDataTable Users
		{
			get { return (UsersDataTable)this.Tables["Users"]; }
		}

		public RolesDataTable Roles
		{
			get { return (RolesDataTable)this.Tables["Roles"]; }
		}

		public class UsersDataTable : DataTable
		{
			public UsersDataTable() : base("Users")
			{
				this.Columns.Add("UserId", typeof(Guid));
				// No primary key is set, so Users accepts several rows with the same UserId.
				foreach (string name in new string[] { "UserName", "UserPassword", "FullName", "MemberId", "PhoneCallServiceId", "SMSServiceId", "FaxServiceId" })
					this.Columns.Add(name, typeof(string));
			}

			/// <summary>
			/// The cast succeeds because NewRowFromBuilder builds UsersRow; an index past the last
			/// row throws.
			/// </summary>
			public UsersRow this[int index]
			{
				get { return (UsersRow)this.Rows[index]; }
			}

			protected override Type GetRowType()
			{
				return typeof(UsersRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new UsersRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new UsersDataTable();
			}
		}

		public class UsersRow : DataRow
		{
			internal UsersRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Throws InvalidCastException when UserId holds DBNull, whereas the text properties
			/// give null.
			/// </summary>
			public Guid UserId { get { return (Guid)this["UserId"]; } }
			public string UserName { get { return this["UserName"] as string; } }
			public string UserPassword { get { return this["UserPassword"] as string; } }
			public string FullName { get { return this["FullName"] as string; } }
			public string MemberId { get { return this["MemberId"] as string; } }
			public string PhoneCallServiceId { get { return this["PhoneCallServiceId"] as string; } }
			public string SMSServiceId { get { return this["SMSServiceId"] as string; } }
			public string FaxServiceId { get { return this["FaxServiceId"] as string; } }
		}

		public class RolesDataTable : DataTable
		{
			public RolesDataTable() : base("Roles")
			{
				this.Columns.Add("RoleName", typeof(string));
			}

			/// <summary>
			/// Number of role rows; with the indexer it lets callers loop over the role names.
			/// </summary>
			public int Count
			{
				get { return this.Rows.Count; }
			}

			public RolesRow this[int index]
			{
				get { return (RolesRow)this.Rows[index]; }
			}

			protected override Type GetRowType()
			{
				return typeof(RolesRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new RolesRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new RolesDataTable();
			}
		}

		public class RolesRow : DataRow
		{
			internal RolesRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string RoleName { get { return this["RoleName"] as string; } }
		}
	}
}
