using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to access an account and should change the password.
    /// </summary>
    [Serializable]
    public class ChangePasswordRequiredException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public ChangePasswordRequiredException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public ChangePasswordRequiredException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public ChangePasswordRequiredException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor. Keep it so the exception can be rebuilt after crossing a
        /// serialization boundary.
        /// </summary>
        protected ChangePasswordRequiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
