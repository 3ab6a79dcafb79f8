// Stand-in for Microsoft.AppCenter.AppCenter (NuGet Microsoft.AppCenter): the crash and analytics
// service is not reached; starting it only notes the services on standard error.
namespace Microsoft.AppCenter;

public static class AppCenter
{
    public static void Start(string appSecret, params Type[] services)
    {
        Console.Error.WriteLine($"[AppCenter] started: {string.Join(", ", services.Select(s => s.Name))}");
    }
}
