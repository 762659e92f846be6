using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown when no role was found.
    /// </summary>
    [Serializable]
    public class RoleNotFoundException:BaseException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public RoleNotFoundException()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        ///	</summary>
        /// <param name="msg">Error Message</param>
        public RoleNotFoundException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a new instance that wraps the exception which caused it, keeping the original
        /// failure in InnerException.
        /// </summary>
        public RoleNotFoundException(string msg, Exception inner):base(msg, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data. A [Serializable] exception needs this
        /// constructor.
        /// </summary>
        protected RoleNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
