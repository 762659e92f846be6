using System;
using System.Web.Services.Protocols;

using Talrevan.Security;
namespace Talrevan.Business.Security
{
    /// <summary>
    /// user's cradentials.
    /// </summary>
    [Serializable()]
    public class AuthenticationHeader:SoapHeader
    {
        /// <summary>
        /// Re-initializing the name property
        /// </summary>
        public string AuthenticationName = null;
        /// <summary>
        /// Re-initializing the password property
        /// </summary>
        public string AuthenticationPassword = null;
        /// <summary>
        /// Organization code sent in the SOAP header along with the name and password. Like the
        /// other fields, it stays null when the client omits it.
        /// </summary>
        public string AuthenticationOrganizationCode = null;
        /// <summary>
        /// Re-initializing the ticket property
        /// </summary>
        public string AuthenticationTicket = null;
    }
}
