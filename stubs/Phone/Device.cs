// The stand-in phone (host of the app): the device behind MAUI Essentials. Preferences and
// SecureStorage live in one JSON file in the data folder; the other services record what the app
// asked for and answer from the phone's settings.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace PhoneHost;

public sealed class PhoneDevice : IPreferences, ISecureStorage, IConnectivity, IAppInfo, IFileSystem, IDeviceInfo,
    ILauncher, IBrowser, IPhoneDialer, ISms, IShare, IMediaPicker, IGeolocation, IGeocoding
{
    readonly string store;
    readonly Dictionary<string, string> values;
    readonly IReadOnlyDictionary<string, string> settings;

    /// <summary>What the app asked of the device, e.g. "launcher: https://...", "dialer: 155".</summary>
    public List<string> Requests { get; } = new();

    public PhoneDevice(string dataFolder, IReadOnlyDictionary<string, string> settings)
    {
        this.settings = settings;
        AppDataDirectory = Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName;
        CacheDirectory = Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;
        store = Path.Combine(dataFolder, "preferences.json");
        values = File.Exists(store) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(store)) : new();
    }

    string Setting(string name, string fallback = null) => settings.TryGetValue(name, out var v) && !string.IsNullOrEmpty(v) ? v : fallback;

    /// <summary>Where the phone prints each request as it is noted.</summary>
    public Action<string> Print = _ => { };

    public void Note(string request) { lock (Requests) Requests.Add(request); Print(request); }

    /// <summary>Installs this device as the Essentials defaults (their setters are internal).</summary>
    public void Install(PhoneLoop loop)
    {
        void Set(Type type, string setter, object value) =>
            type.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, [value]);
        Set(typeof(Preferences), "SetDefault", this);
        Set(typeof(SecureStorage), "SetDefault", this);
        Set(typeof(Connectivity), "SetCurrent", this);
        Set(typeof(AppInfo), "SetCurrent", this);
        Set(typeof(FileSystem), "SetCurrent", this);
        Set(typeof(DeviceInfo), "SetCurrent", this);
        Set(typeof(Launcher), "SetDefault", this);
        Set(typeof(Browser), "SetDefault", this);
        Set(typeof(PhoneDialer), "SetDefault", this);
        Set(typeof(Sms), "SetDefault", this);
        Set(typeof(Share), "SetDefault", this);
        Set(typeof(MediaPicker), "SetDefault", this);
        Set(typeof(Geolocation), "SetDefault", this);
        Set(typeof(Geocoding), "SetCurrent", this);
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)!
            .Invoke(null, [(Func<bool>)(() => loop.IsUiThread), (Action<Action>)loop.Post]);
        // The phone's network reaches only the stand-in server: a plain HttpClient of the app (the
        // store's version check) is sent there too.
        PlainHttp.Install();
    }

    // Preferences and SecureStorage: one JSON file ("s:" marks secure keys, a shared name prefixes keys).
    static string Key(string key, string sharedName) => string.IsNullOrEmpty(sharedName) ? key : sharedName + "/" + key;

    void Save() => File.WriteAllText(store, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));

    public bool ContainsKey(string key, string sharedName = null) { lock (values) return values.ContainsKey(Key(key, sharedName)); }
    public void Remove(string key, string sharedName = null) { lock (values) { values.Remove(Key(key, sharedName)); Save(); } }

    public void Clear(string sharedName = null)
    {
        lock (values)
        {
            foreach (var k in values.Keys.Where(k => !k.StartsWith("s:") && (sharedName == null ? !k.Contains('/') : k.StartsWith(sharedName + "/"))).ToList())
                values.Remove(k);
            Save();
        }
    }

    public void Set<T>(string key, T value, string sharedName = null)
    {
        lock (values)
        {
            if (value == null) values.Remove(Key(key, sharedName));
            else values[Key(key, sharedName)] = value is DateTime d ? d.ToBinary().ToString(CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            Save();
        }
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        string text;
        lock (values) if (!values.TryGetValue(Key(key, sharedName), out text)) return defaultValue;
        if (typeof(T) == typeof(DateTime)) return (T)(object)DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
        return (T)Convert.ChangeType(text, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
    }

    public Task<string> GetAsync(string key) { lock (values) return Task.FromResult(values.GetValueOrDefault("s:" + key)); }
    /// <summary>
    /// Secure values share the preferences JSON file under an "s:" prefix, where MAUI on Android
    /// keeps them encrypted.
    /// </summary>
    public Task SetAsync(string key, string value) { lock (values) { values["s:" + key] = value; Save(); } return Task.CompletedTask; }
    bool ISecureStorage.Remove(string key) { lock (values) { var r = values.Remove("s:" + key); Save(); return r; } }
    public void RemoveAll() { lock (values) { foreach (var k in values.Keys.Where(k => k.StartsWith("s:")).ToList()) values.Remove(k); Save(); } }

    // Connectivity: the phone is online.
    public IEnumerable<ConnectionProfile> ConnectionProfiles => [ConnectionProfile.WiFi];
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    /// <summary>
    /// Handlers are dropped and the event is never raised, where MAUI raises it when the network
    /// changes.
    /// </summary>
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }

    // AppInfo and DeviceInfo.
    public string PackageName => "cz.lorvavia";
    string IAppInfo.Name => "LorvaVia";
    public string VersionString => Setting("LORVAVIA_VERSION", "1.0");
    public Version Version => Version.Parse(VersionString);
    public string BuildString => Setting("LORVAVIA_BUILD", "1");
    /// <summary>
    /// Always Light here, where MAUI reports the system's current theme.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    public void ShowSettingsUI() => Note("settings");
    public string Model => "Stand-in phone";
    public string Manufacturer => "LorvaVia";
    string IDeviceInfo.Name => "phone";
    string IDeviceInfo.VersionString => "14";
    Version IDeviceInfo.Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;

    // FileSystem: app data and cache in the data folder; the app package holds no files here.
    public string CacheDirectory { get; }
    public string AppDataDirectory { get; }
    /// <summary>
    /// Every package file counts as missing here, so this always throws, where MAUI opens files
    /// bundled with the app.
    /// </summary>
    public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new FileNotFoundException(filename);
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);

    // Launcher, Browser, dialer, SMS, share: recorded.
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
    /// <summary>
    /// Nothing is launched: each request is only noted and reported as opened, where MAUI starts
    /// the app that handles it.
    /// </summary>
    public Task<bool> OpenAsync(Uri uri) { Note("launcher: " + uri); return Task.FromResult(true); }
    public Task<bool> OpenAsync(OpenFileRequest request) { Note("launcher file: " + request.File?.FullPath); return Task.FromResult(true); }
    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) { Note("browser: " + uri); return Task.FromResult(true); }
    public bool IsSupported => true;
    public void Open(string number) => Note("dialer: " + number);
    public bool IsComposeSupported => true;
    public Task ComposeAsync(SmsMessage message) { Note($"sms: {string.Join(",", message?.Recipients ?? [])} {message?.Body}"); return Task.CompletedTask; }
    public Task RequestAsync(ShareTextRequest request) { Note($"share: {request.Title} {request.Text} {request.Uri}".TrimEnd()); return Task.CompletedTask; }
    public Task RequestAsync(ShareFileRequest request) { Note("share file: " + request.File?.FullPath); return Task.CompletedTask; }
    public Task RequestAsync(ShareMultipleFilesRequest request) { Note("share files: " + string.Join(",", request.Files.Select(f => f.FullPath))); return Task.CompletedTask; }

    // MediaPicker: answers with the file named by LORVAVIA_PHOTO, or nothing (the user cancelled).
    public bool IsCaptureSupported => true;
    FileResult Photo(string what)
    {
        Note(what);
        var path = Setting("LORVAVIA_PHOTO");
        return path == null ? null : new FileResult(path);
    }
    /// <summary>
    /// No picker is shown: the answer is the file named by LORVAVIA_PHOTO, or null, as MAUI gives
    /// when the user cancels.
    /// </summary>
    public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Task.FromResult(Photo("pick photo"));
    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) => Task.FromResult(Photo("pick photos") is { } f ? new List<FileResult> { f } : new());
    public async Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null)
    {
        await Task.Yield(); // the camera app answers later, after the work the app queued before it
        return Photo("capture photo");
    }
    public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Task.FromResult(Photo("pick video"));
    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => Task.FromResult(new List<FileResult>());
    public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Task.FromResult(Photo("capture video"));

    // Geolocation and geocoding: the phone is where LORVAVIA_LOCATION ("lat,lon") says, else nowhere.
    Location Here()
    {
        var p = Setting("LORVAVIA_LOCATION")?.Split(',');
        return p == null ? null : new Location(double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture));
    }
    public Task<Location> GetLastKnownLocationAsync() { Note("location"); return Task.FromResult(Here()); }
    /// <summary>
    /// The request's accuracy and timeout and the cancellation token are ignored, so the answer is
    /// the fixed LORVAVIA_LOCATION and not a reading of the device.
    /// </summary>
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) { Note("location"); return Task.FromResult(Here()); }
    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(false);
    public void StopListeningForeground() { }
    public bool IsListeningForeground => false;
    public bool IsEnabled => Here() != null;
    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged { add { } remove { } }
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }
    /// <summary>
    /// The placemark carries only the given coordinates and no address fields, where MAUI reverse
    /// geocodes them.
    /// </summary>
    public Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) =>
        Task.FromResult<IEnumerable<Placemark>>([new Placemark { Location = new Location(latitude, longitude) }]);
    /// <summary>
    /// The address only goes into the note: the answer is the one location in LORVAVIA_GEOCODE, or
    /// none.
    /// </summary>
    public Task<IEnumerable<Location>> GetLocationsAsync(string address)
    {
        Note("geocode: " + address);
        var here = Setting("LORVAVIA_GEOCODE") is { } g ? g.Split(',') : null;
        return Task.FromResult<IEnumerable<Location>>(here == null ? [] :
            [new Location(double.Parse(here[0], CultureInfo.InvariantCulture), double.Parse(here[1], CultureInfo.InvariantCulture))]);
    }
}
