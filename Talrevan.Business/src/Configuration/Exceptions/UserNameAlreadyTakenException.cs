using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when the user name entered seem to be already taken.
    /// </summary>
    [Serializable]
    public class UserNameAlreadyTakenException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public UserNameAlreadyTakenException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public UserNameAlreadyTakenException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public UserNameAlreadyTakenException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Without this constructor a [Serializable]
        /// exception cannot be deserialized.
        /// </summary>
        protected UserNameAlreadyTakenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
