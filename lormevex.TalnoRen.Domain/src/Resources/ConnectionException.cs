/*
 * An exception type with no members of its own, so callers can catch it by type apart from other
 * exceptions.
 */
using System;
using System.Runtime.Serialization;

namespace lormevex.TalnoRen.Domain.Resources
{
    [Serializable]
    public class ConnectionException : Exception
    {
        public ConnectionException()
        {
        }

        public ConnectionException(string message) : base(message)
        {
        }

        public ConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, as the Serializable attribute expects.
        /// </summary>
        protected ConnectionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
