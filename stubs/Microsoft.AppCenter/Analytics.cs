// Stand-in for Microsoft.AppCenter.Analytics' Analytics: the analytics service the app names when it starts
// App Center; the app sends it no events.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
