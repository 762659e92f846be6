using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when the password and confirm password does not match.
    /// </summary>
    [Serializable]
    public class InvalidPasswordConfirmationException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public InvalidPasswordConfirmationException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public InvalidPasswordConfirmationException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public InvalidPasswordConfirmationException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor. Keep it so the exception can be rebuilt after crossing a
        /// serialization boundary.
        /// </summary>
        protected InvalidPasswordConfirmationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
