using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to access an account using an invalid password.
    /// </summary>
    [Serializable]
    public class InvalidPasswordException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public InvalidPasswordException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public InvalidPasswordException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public InvalidPasswordException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Without this constructor a [Serializable]
        /// exception cannot be deserialized.
        /// </summary>
        protected InvalidPasswordException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
