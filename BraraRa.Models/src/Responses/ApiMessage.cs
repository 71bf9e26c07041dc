/*
 * Holds a text message and a severity level for API replies.
 */
namespace BraraRa.Models.Responses
{
    public class ApiMessage
    {
        /// <summary>
        /// Info is the default level until a caller sets another; the one-argument constructor
        /// chains here first.
        /// </summary>
        public ApiMessage()
        {
            MessageLevel = ApiMessageLevel.Info;
        }

        public ApiMessage(string message) : this()
        {
            Message = message;
        }

        public ApiMessageLevel MessageLevel { get; set; }
        public string Message { get; set; }
    }
}
