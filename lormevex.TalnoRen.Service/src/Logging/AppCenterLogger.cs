/*
 * Reports handled exceptions to App Center Crashes. Each report is tagged with the local time, the
 * caller's class and method names, and the username read from secured storage.
 */
using System;
using System.Collections.Generic;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Security;
using Microsoft.AppCenter.Crashes;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Logging
{
    public class AppCenterLogger : ILogger
    {
        private ISecuredStorage _securedStorage;

        public AppCenterLogger(ISecuredStorage securedStorage)
        {
            _securedStorage = securedStorage;
        }

        public void LogError(Exception ex, string className, string method)
        {
            // The time format pairs 24-hour HH with tt, so an afternoon time shows as 14:05 PM.
            // The time is taken from the local clock, not UTC.
            var diagnosticProperties = new Dictionary<string, string>
            {
                {"Date", DateTime.Now.ToString("MM/dd/yyyy HH:mm tt")},
                {"Class Name", className },
                {"Method", method },
                {"User", _securedStorage.GetUsername() }
            };
            Crashes.TrackError(ex, diagnosticProperties);
        }
    }
}
