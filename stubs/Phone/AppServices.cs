// The stand-in phone (host of the app): the only file that names the app. It starts the app as a
// phone does (MauiProgram.CreateMauiApp) and supplies the phone's own platform services.
using LorvaVia.DependencyService;
using LorvaVia.Model.DBModel;

namespace PhoneHost;

static class AppServices
{
    public static MauiApp CreateMauiApp() => LorvaVia.MauiProgram.CreateMauiApp();

    /// <summary>Popups open over the page (the stand-in CommunityToolkit popup lists them).</summary>
    public static IEnumerable<Element> Popups() => CommunityToolkit.Maui.Views.Popup.OpenPopups;

    public static void Install()
    {
        Microsoft.Maui.Controls.DependencyService.Register<ICalendar, PhoneCalendar>();
        Microsoft.Maui.Controls.DependencyService.Register<IOpenFile, PhoneFileViewer>();
        Microsoft.Maui.Controls.DependencyService.Register<IRateApp, PhoneStore>();
        Microsoft.Maui.Controls.DependencyService.Register<IHttpClient, PhoneHttp>();

        // The biometric sensor as the phone's settings say: LORVAVIA_SENSOR (NoSensor, NoFingerprint,
        // Available, ...), LORVAVIA_SENSOR_TYPE (Fingerprint, Face), LORVAVIA_FINGER (how a touch ends:
        // Succeeded, Failed, ...).
        var settings = Phone.Current.Settings;
        Plugin.Fingerprint.FingerprintSensor.Availability = Enum.Parse<Plugin.Fingerprint.Abstractions.FingerprintAvailability>(settings.GetValueOrDefault("LORVAVIA_SENSOR") ?? "NoSensor");
        Plugin.Fingerprint.FingerprintSensor.Type = Enum.Parse<Plugin.Fingerprint.Abstractions.AuthenticationType>(settings.GetValueOrDefault("LORVAVIA_SENSOR_TYPE") ?? "Fingerprint");
        Plugin.Fingerprint.FingerprintSensor.AuthenticationResult = Enum.Parse<Plugin.Fingerprint.Abstractions.FingerprintAuthenticationResultStatus>(settings.GetValueOrDefault("LORVAVIA_FINGER") ?? "Succeeded");
    }
}

/// <summary>
/// The calendar app: holds the appointments it is handed, each under its own id, and records each
/// change. An event whose id it still holds is not added twice (as the Android insert is skipped for
/// an event that already has its id).
/// </summary>
public sealed class PhoneCalendar : ICalendar
{
    readonly HashSet<string> appointments = new();

    public string AddAppointment(DenikUdalost udalost)
    {
        lock (appointments)
        {
            if (udalost.EventID != null && appointments.Contains(udalost.EventID)) return udalost.EventID;
            var id = "phone-" + Guid.NewGuid().ToString("N");
            appointments.Add(id);
            Phone.Current.Note($"calendar add: {udalost.Nazev} {udalost.Datum:yyyy-MM-dd HH:mm} {udalost.Poznamka}".TrimEnd());
            return id;
        }
    }

    public Task DeleteAppointment(DenikUdalost udalost)
    {
        lock (appointments) appointments.Remove(udalost.EventID ?? "");
        Phone.Current.Note($"calendar delete: {udalost.Nazev} {udalost.Datum:yyyy-MM-dd HH:mm}");
        return Task.CompletedTask;
    }
}

/// <summary>The file viewer: records the files it is asked to open.</summary>
public sealed class PhoneFileViewer : IOpenFile
{
    public void Open(string filePath) => Phone.Current.Note("open file: " + filePath);
}

/// <summary>The store: records that the app's rating page was asked for, with its address.</summary>
public sealed class PhoneStore : IRateApp
{
    public void OpenStoreReviewPage() => Phone.Current.Note("store review page: market://details?id=cz.obvefen.LorvaVia");
}

/// <summary>The network: every request goes to the stand-in server (LORVAVIA_SERVER), path and query kept.</summary>
public sealed class PhoneHttp : IHttpClient
{
    public HttpClientHandler GetHttpClientHandler() => new PhoneHttpHandler(Phone.Current);
}
