/*
 * Declares error logging that records an exception with its class and method names.
 */
using System;

namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface ILogger
    {
        void LogError(Exception ex, string className, string method);
    }
}
