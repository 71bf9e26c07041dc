/*
 * Names exception kinds; Null is 0 and so the default value.
 */
namespace BraraRa.Models.Lib.Exceptions
{
    public enum ExceptionEnums
    {
        Null,
        FileSizeLimitException,
        InValidFileTypeException,
        PolicyNotSelectedException,
        UnauthorizedAccessException
    }
}
