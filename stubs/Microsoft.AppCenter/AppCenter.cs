// Stand-in for Microsoft.AppCenter's AppCenter: off a phone there is no App Center to report to, so starting
// it only notes which services were asked for.
using System;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Debug.WriteLine("AppCenter started: " + string.Join(", ", services.Select(service => service.Name)));
        }
    }
}
