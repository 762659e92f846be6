using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when no session ticket was received.
    /// </summary>
    [Serializable]
    public class SessionTicketNotFoundException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public SessionTicketNotFoundException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public SessionTicketNotFoundException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public SessionTicketNotFoundException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor. Keep it so the exception can be rebuilt after crossing a
        /// serialization boundary.
        /// </summary>
        protected SessionTicketNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
