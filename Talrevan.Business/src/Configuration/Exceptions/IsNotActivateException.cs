using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to access an account and this account has disabled. 
    /// </summary>
    [Serializable]
    public class IsNotActivateException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public IsNotActivateException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public IsNotActivateException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, so the original failure
        /// stays reachable through InnerException.
        /// </summary>
        public IsNotActivateException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor. Keep it so the exception can be rebuilt after crossing a
        /// serialization boundary.
        /// </summary>
        protected IsNotActivateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
