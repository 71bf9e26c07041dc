/*
 * Defines an exception type with the four standard Exception constructors, including the protected
 * constructor that a [Serializable] exception needs to be rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace BraraRa.Models.Lib.Exceptions
{
    [Serializable]
    public class PolicyNotSelectedException : Exception
    {
        public PolicyNotSelectedException()
        {
        }

        public PolicyNotSelectedException(string message) : base(message)
        {
        }

        public PolicyNotSelectedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected PolicyNotSelectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
