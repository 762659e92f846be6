// Part of the business server stand-in: its data, read from and written back to the XML files of
// its data folder (Users.xml, LookUp.xml, Customize.xml, Companys.xml; outbox.txt for messages).
using System;
using System.Data;
using System.IO;

using Talrevan.Business.Application.Entities;

namespace Talrevan.Stubs.BusinessServer
{
	/// <summary>
	/// The data of the stand-in; callers lock on Sync while they read or change it.
	/// </summary>
	public sealed class Store
	{
		public static readonly object Sync = new object();
		public static string Folder;
		public static DataSet Users;
		public static DataSet LookUp;
		public static DataSet Customize;
		public static CompanyData Companys;

		private Store()
		{
		}

		public static void Open(string folder)
		{
			Folder = folder;
			Users = Read("Users.xml");
			LookUp = Read("LookUp.xml");
			Customize = Read("Customize.xml");
			Companys = new CompanyData();
			if (File.Exists(Path.Combine(folder, "Companys.xml")))
				Companys.ReadXml(Path.Combine(folder, "Companys.xml"));
			Companys.AcceptChanges();
		}

		private static DataSet Read(string fileName)
		{
			DataSet data = new DataSet();
			data.ReadXml(Path.Combine(Folder, fileName));
			return data;
		}

		public static void SaveUsers()
		{
			Users.WriteXml(Path.Combine(Folder, "Users.xml"));
		}

		public static void SaveCompanys()
		{
			Companys.AcceptChanges();
			Companys.WriteXml(Path.Combine(Folder, "Companys.xml"));
		}

		/// <summary>
		/// Appends one line to outbox.txt: what a device would have sent.
		/// </summary>
		public static void Send(string kind, string from, string to, string content)
		{
			File.AppendAllText(Path.Combine(Folder, "outbox.txt"), string.Join("\t", new string[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), kind, from, to, content }) + Environment.NewLine);
		}

		/// <summary>
		/// A CompanyData holding copies of the given rows.
		/// </summary>
		public static CompanyData Copy(DataRow[] rows)
		{
			CompanyData data = new CompanyData();
			foreach (DataRow row in rows)
				data.Companys.ImportRow(row);
			data.AcceptChanges();
			return data;
		}

		/// <summary>
		/// The companies whose Url is the given one.
		/// </summary>
		public static DataRow[] FindByUrl(string url)
		{
			System.Collections.ArrayList rows = new System.Collections.ArrayList();
			foreach (CompanyData.CompanysRow row in Companys.Companys.Rows)
				if (url != null && url.Length > 0 && row.Url == url)
					rows.Add(row);
			return (DataRow[])rows.ToArray(typeof(DataRow));
		}
	}
}
