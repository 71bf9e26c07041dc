/*
 * Fixes authentication cookie settings as internal constants: cookie name, root path, HTTPS only,
 * sliding expiry, and a 30-minute timeout or 12 hours with remember-me.
 */
using System;

namespace BraraRa.Models.Lib.Authentication
{
    class FormsConfiguration
    {
        internal static string FormsCookieName => "portalAuth";
        internal static bool SlidingExpiration => true;
        /// <summary>
        /// Null leaves the cookie domain unset.
        /// </summary>
        internal static string CookieDomain => null;
        internal static bool RequireSSL => true;
        internal static TimeSpan Timeout => new TimeSpan(0, 0, 30, 0);
        internal static TimeSpan TimeoutRememberMe => new TimeSpan(0, 12, 0, 0);
        internal static string FormsCookiePath => "/";
    }
}
