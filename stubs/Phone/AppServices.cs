// The stand-in phone (host of the app): the only file that names the app. It starts the app as a
// phone does (MauiProgram.CreateMauiApp) and supplies the phone's own platform services and the
// part of the app's Android renderer that the phone plays (the form web view).
using System.Net;
using System.Text.RegularExpressions;
using LorvaVia.CustomRenderers;
using LorvaVia.DependencyService;
using LorvaVia.Model.DBModel;
using Microsoft.Maui.Handlers;

namespace PhoneHost;

static class AppServices
{
    public static MauiApp CreateMauiApp() => LorvaVia.MauiProgram.CreateMauiApp();

    /// <summary>Popups open over the page (the stand-in CommunityToolkit popup lists them).</summary>
    public static IEnumerable<Element> Popups() => CommunityToolkit.Maui.Views.Popup.OpenPopups;

    /// <summary>The handler the phone gives a view of the app whose Android renderer it plays, or null.</summary>
    public static IElementHandler Renderer(VisualElement view) => view is RefundWebView ? new FormWebViewHandler() : null;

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
/// The form web view's renderer (the part of the Android RefundWebViewRenderer the phone plays): it
/// loads the form's address (Uri) keeping the cookies the page sets and, once the page has loaded,
/// calls InvokeAction (the page hides its overlay). The page's file input is a touch of the finger
/// (OnInputTagClick); the file the app hands back in ImgPath goes to the portal's upload in the
/// page's session (WebService.WsNahratDocasnySoubor), and the phone prints the server's answer.
/// </summary>
public sealed class FormWebViewHandler : ViewHandler<IWebView, object>
{
    static readonly PropertyMapper<IWebView, FormWebViewHandler> Properties = new()
    {
        [nameof(RefundWebView.Uri)] = (h, v) => h.Load((RefundWebView)v),
        [nameof(RefundWebView.ImgPath)] = (h, v) => h.Upload((RefundWebView)v),
    };

    readonly CookieContainer cookies = new();
    bool choosing;

    public FormWebViewHandler() : base(Properties) { }
    protected override object CreatePlatformView() => new object();

    /// <summary>The loaded page holds a file input (the finger shows it).</summary>
    public bool HasFileInput { get; private set; }

    async void Load(RefundWebView form)
    {
        if (form.Uri == null) return;
        Phone.Current.Note("web view: " + form.Uri);
        HasFileInput = false;
        try
        {
            using var web = new HttpClient(new PhoneHttpHandler(Phone.Current) { CookieContainer = cookies });
            HasFileInput = Regex.IsMatch(await web.GetStringAsync(form.Uri), @"<input\b[^>]*type=""?file", RegexOptions.IgnoreCase);
        }
        catch (HttpRequestException) { } // the web view shows its error page: loaded all the same
        form.InvokeAction();
    }

    /// <summary>The finger touches the page's file input: the web view asks the app for a file.</summary>
    public string ChooseFile()
    {
        choosing = true;
        ((RefundWebView)VirtualView).OnInputTagClick?.Invoke();
        return "tapped the file input";
    }

    async void Upload(RefundWebView form)
    {
        var path = form.ImgPath;
        if (path == null) return;
        form.ImgPath = null;
        var asked = choosing;
        choosing = false;
        if (!asked || path == "") return; // the user went back: no file
        var host = new Uri(form.Uri).GetLeftPart(UriPartial.Authority);
        var session = cookies.GetAllCookies()["formssession"]?.Value;
        Phone.Current.Note("upload: " + await new LorvaVia.WebService.WebService().WsNahratDocasnySoubor(path, host, session));
    }
}

/// <summary>
/// The calendar app: holds the appointments it is handed, each under its own id, and records each
/// change. An event whose id it still holds is not added twice (as the Android insert is skipped for
/// an event that already has its id). It keeps the ids in the phone's data folder, so they last over
/// a restart.
/// </summary>
public sealed class PhoneCalendar : ICalendar
{
    readonly string store = Path.Combine(Phone.Current.DataFolder, "calendar.txt");
    readonly HashSet<string> appointments;

    public PhoneCalendar() => appointments = File.Exists(store) ? File.ReadAllLines(store).ToHashSet() : new();

    public string AddAppointment(DenikUdalost udalost)
    {
        lock (appointments)
        {
            if (udalost.EventID != null && appointments.Contains(udalost.EventID)) return udalost.EventID;
            var id = "phone-" + Guid.NewGuid().ToString("N");
            appointments.Add(id);
            File.WriteAllLines(store, appointments);
            Phone.Current.Note($"calendar add: {udalost.Nazev} {udalost.Datum:yyyy-MM-dd HH:mm} {udalost.Poznamka}".TrimEnd());
            return id;
        }
    }

    public Task DeleteAppointment(DenikUdalost udalost)
    {
        lock (appointments)
        {
            appointments.Remove(udalost.EventID ?? "");
            File.WriteAllLines(store, appointments);
        }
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
