// Stand-in for Microsoft.AppCenter.Crashes.Crashes (NuGet Microsoft.AppCenter.Crashes): errors the
// app reports are written to standard error while crash reporting is enabled.
namespace Microsoft.AppCenter.Crashes;

public static class Crashes
{
    static bool enabled = true;

    public static Task SetEnabledAsync(bool enabled)
    {
        Crashes.enabled = enabled;
        return Task.CompletedTask;
    }

    public static void TrackError(Exception exception)
    {
        if (enabled)
            Console.Error.WriteLine($"[Crashes] {exception}");
    }
}
