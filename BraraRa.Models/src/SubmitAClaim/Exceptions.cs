/*
 * Defines two exception types, one for a missing session and one for a duplicate session creation.
 * Each offers the three usual constructors, which pass the message and inner exception on to
 * Exception, so callers can catch either type by name.
 */
using System;

namespace BraraRa.Models.SubmitAClaim
{
	public class SessionNotFoundException : Exception
	{
		public SessionNotFoundException()
		{
		}

		public SessionNotFoundException(string message)
			: base(message)
		{
		}

		public SessionNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	public class DuplicateSessionCreationException : Exception
	{
		public DuplicateSessionCreationException()
		{
		}

		public DuplicateSessionCreationException(string message)
			: base(message)
		{
		}

		public DuplicateSessionCreationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
