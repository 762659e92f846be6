using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to access a locked account.
    /// </summary>
    [Serializable]
    public class AccountLockedException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public AccountLockedException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public AccountLockedException(string msg) : base(msg)
        {
        }

        public AccountLockedException(string msg, Exception inner):base(msg, inner)
        {
        }

        protected AccountLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
