using System;

namespace Talrevan.Security
{
	/// <summary>
	/// The name, password and organization code a caller signs in with.
	/// </summary>
	[Serializable]
	public class CallerCredentials
	{
		private string name;
		private string password;
		private string organizationCode;

		public CallerCredentials(string name, string password, string organizationCode)
		{
			this.name = name;
			this.password = password;
			this.organizationCode = organizationCode;
		}

		public string Name { get { return name; } }
		public string Password { get { return password; } }
		public string OrganizationCode { get { return organizationCode; } }
	}
}
