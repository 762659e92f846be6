using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when the session ticket is invalid.
    /// </summary>
    [Serializable]
    public class SessionTicketExpiredException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public SessionTicketExpiredException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public SessionTicketExpiredException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public SessionTicketExpiredException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Without this constructor a [Serializable]
        /// exception cannot be deserialized.
        /// </summary>
        protected SessionTicketExpiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
