using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to access to a prohibited account.
    /// </summary>
    [Serializable]
    public class AccountProhibitedException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public AccountProhibitedException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public AccountProhibitedException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public AccountProhibitedException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Without this constructor a [Serializable]
        /// exception cannot be deserialized.
        /// </summary>
        protected AccountProhibitedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
