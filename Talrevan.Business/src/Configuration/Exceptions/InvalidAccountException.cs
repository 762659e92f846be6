using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to access an invalid account.
    /// </summary>
    [Serializable]
    public class InvalidAccountException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public InvalidAccountException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public InvalidAccountException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public InvalidAccountException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. Without this constructor a [Serializable]
        /// exception cannot be deserialized.
        /// </summary>
        protected InvalidAccountException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
