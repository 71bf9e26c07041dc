using System;
using System.Runtime.Serialization;

namespace lormevex.TalnoRen.Service.Exceptions
{
    /// <summary>
    /// Exception to handle when a policy is expected but one is not selected
    /// </summary>
    [Serializable()]
    public class PolicyNotSelectedException : Exception
    {
        public PolicyNotSelectedException()
        {
        }

        public PolicyNotSelectedException(string message): base(message)
        {
        }

        public PolicyNotSelectedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor, needed so the exception can be rebuilt when it crosses a
        /// serialization boundary as marked by [Serializable].
        /// </summary>
        protected PolicyNotSelectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
