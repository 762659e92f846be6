/*
 * Immutable record of a signed-in user whose fields match the Users columns of AuthenticationData,
 * exposed as an IIdentity so a principal can hold it.
 */
using System;
using System.Security.Principal;

namespace Talrevan.Security
{
	/// <summary>
	/// The signed-in user as the server knows it.
	/// </summary>
	[Serializable]
	public class UserIdentity : IIdentity
	{
		private Guid userId;
		private string name;
		private string password;
		private string fullName;
		private string memberId;
		private string phoneCallServiceId;
		private string smsServiceId;
		private string faxServiceId;

		/// <summary>
		/// Values are kept as passed; a null is stored and returned as null.
		/// </summary>
		public UserIdentity(Guid userId, string name, string password, string fullName, string memberId, string phoneCallServiceId, string smsServiceId, string faxServiceId)
		{
			this.userId = userId;
			this.name = name;
			this.password = password;
			this.fullName = fullName;
			this.memberId = memberId;
			this.phoneCallServiceId = phoneCallServiceId;
			this.smsServiceId = smsServiceId;
			this.faxServiceId = faxServiceId;
		}

		public Guid UserId { get { return userId; } }
		public string Name { get { return name; } }
		public string Password { get { return password; } }
		public string FullName { get { return fullName; } }
		public string MemberId { get { return memberId; } }
		public string PhoneCallServiceId { get { return phoneCallServiceId; } }
		public string SMSServiceId { get { return smsServiceId; } }
		public string FaxServiceId { get { return faxServiceId; } }

		/// <summary>
		/// A fixed label, the same for every instance.
		/// </summary>
		public string AuthenticationType { get { return "Talrevan"; } }
		/// <summary>
		/// Always true: holding an instance counts as being authenticated, since nothing here is
		/// checked.
		/// </summary>
		public bool IsAuthenticated { get { return true; } }
	}
}
