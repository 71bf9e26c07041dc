/*
 * Lists exception kinds as enum values; Null comes first, so it has value 0 and is the default of
 * an unset ExceptionEnums.
 */
using System;

namespace lormevex.TalnoRen.Service.Exceptions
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
