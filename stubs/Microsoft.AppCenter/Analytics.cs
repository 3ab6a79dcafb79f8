// Stand-in for Microsoft.AppCenter.Analytics.Analytics (NuGet Microsoft.AppCenter.Analytics): the
// app names it only as a service to start.
namespace Microsoft.AppCenter.Analytics;

public static class Analytics
{
}
