using Talrevan.Business.Configuration.Entities;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// Checks a user and reads what the server holds of it.
	/// </summary>
	public interface IAuthenticationService
	{
		/// <summary>
		/// Refuses an unknown user or a wrong password with an exception carrying the reason.
		/// </summary>
		AuthenticationData AuthenticateUser(string userName, string password, string organizationCode);

		AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode);
	}
}
