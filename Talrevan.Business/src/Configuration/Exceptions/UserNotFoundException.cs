using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when the username was not found
    /// </summary>
    [Serializable]
        public class UserNotFoundException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public UserNotFoundException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public UserNotFoundException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public UserNotFoundException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. A [Serializable] exception needs this
        /// constructor.
        /// </summary>
        protected UserNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
