namespace BraraRa.Models.Lib
{
    /// <summary>
    /// Defines the "level" of user interface impact to be associated to a message returned from an API.
    /// </summary>
    public enum OperationMessageSeverity
    {
        Info,
        Warning,
        Error
    }
}
