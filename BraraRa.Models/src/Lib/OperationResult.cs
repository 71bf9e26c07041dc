/*
 * Collects an operation's success flag and a list of severity-tagged messages. AddMessage appends
 * a message without touching Success, while AddMessageAndFail appends an Error message and sets
 * Success to false.
 */
using System.Collections.Generic;

namespace BraraRa.Models.Lib
{
    public class OperationMessage
    {
        public OperationMessage(OperationMessageSeverity severity, string message)
        {
            Message = message;
            Severity = severity;
        }

        public string Message { get; set; }

        public OperationMessageSeverity Severity { get; set; }
    }

    public class OperationResult
    {
        /// <summary>
        /// Leaves Success false and creates an empty list, so a new result reports failure until
        /// Success is set to true.
        /// </summary>
        public OperationResult()
        {
            Messages = new List<OperationMessage>();
        }

        public OperationResult(bool success) : this() { Success = success; }

        public bool Success { get; set; }

        public List<OperationMessage> Messages { get; set; }

        public void AddMessage(OperationMessageSeverity severity, string message)
        {
            Messages.Add(new OperationMessage(severity, message));
        }

        public void AddMessageAndFail(string message)
        {
            AddMessage(OperationMessageSeverity.Error, message);
            Success = false;
        }
    }
}
