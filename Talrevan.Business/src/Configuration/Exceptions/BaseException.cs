/*
 * Common base for the business exceptions, with the standard constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Talrevan.Business.Configuration.Exceptions
{
    /// <summary>
    /// Base of the business exceptions.
    /// </summary>
    [Serializable]
    public class BaseException : ApplicationException
    {
        public BaseException()
        {
        }

        public BaseException(string msg) : base(msg)
        {
        }

        public BaseException(string msg, Exception inner) : base(msg, inner)
        {
        }

        /// <summary>
        /// Lets the exception be rebuilt with its message and inner exception after it is
        /// serialized.
        /// </summary>
        protected BaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
