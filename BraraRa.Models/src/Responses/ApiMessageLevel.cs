namespace BraraRa.Models.Responses
{
    /// <summary>
    /// Defines the level of user interface impact to be associated to a message returned from an API.
    ///
    /// The messages are defined at this level so that the rendering of the message remains consistent
    /// across all user interface consumers of data provided by this API.
    /// </summary>
    public enum ApiMessageLevel
    {
        /// <summary>
        /// Info, Warning, Error run from least to most severe; OperationMessageSeverity uses the
        /// same order.
        /// </summary>
        Info,
        Warning,
        Error
    }
}
