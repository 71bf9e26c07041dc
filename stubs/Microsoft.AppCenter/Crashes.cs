// Stand-in for Microsoft.AppCenter.Crashes' Crashes: handled errors are written to the debug output instead of
// being sent to App Center.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var details = properties == null ? "" : string.Join(", ", properties.Select(property => $"{property.Key}={property.Value}"));
            Debug.WriteLine($"Error: {exception} [{details}]");
        }
    }
}
