// The stand-in phone (host of the app): starts the app the way a phone does and offers the
// finger's touches to a typed console (Program.cs) and to the tests.
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;

namespace PhoneHost;

public sealed class Phone : IDisposable
{
    readonly List<string> output = new();
    Finger finger;
    string lastPrinted;

    /// <summary>The phone that runs now (the app's platform services report to it).</summary>
    public static Phone Current { get; private set; }

    public PhoneLoop Loop { get; } = new();
    public PhoneDevice Device { get; private set; }
    public Screen Display { get; private set; }
    public IReadOnlyDictionary<string, string> Settings { get; }
    public string DataFolder { get; }
    public MauiApp MauiApp { get; private set; }
    public Application App { get; private set; }
    public Window Window { get; private set; }
    public Action<string> Print { get; set; }

    /// <summary>Everything the phone printed so far (screens, dialogs, answers to touches).</summary>
    public IReadOnlyList<string> Output { get { lock (output) return output.ToList(); } }

    /// <summary>What the app asked of the device and its platform services, in order.</summary>
    public IReadOnlyList<string> Requests { get { lock (Device.Requests) return Device.Requests.ToList(); } }

    Phone(string dataFolder, IReadOnlyDictionary<string, string> settings, Action<string> print)
    {
        DataFolder = Directory.CreateDirectory(dataFolder).FullName;
        Settings = settings;
        Print = print ?? (_ => { });
        Loop.Error = e => Say("! " + e);
    }

    /// <summary>
    /// Starts the app on a phone whose data lives in dataFolder. Settings (LORVAVIA_SERVER,
    /// LORVAVIA_VERSION, LORVAVIA_BUILD, LORVAVIA_LOCATION, LORVAVIA_GEOCODE, LORVAVIA_PHOTO,
    /// LORVAVIA_SENSOR, LORVAVIA_SENSOR_TYPE, LORVAVIA_FINGER, LORVAVIA_CULTURE e.g. cs-CZ) default to
    /// the environment variables of those names.
    /// </summary>
    public static Phone Start(string dataFolder = null, IDictionary<string, string> settings = null, Action<string> print = null)
    {
        var all = Environment.GetEnvironmentVariables().Cast<System.Collections.DictionaryEntry>()
            .Where(e => ((string)e.Key).StartsWith("LORVAVIA_")).ToDictionary(e => (string)e.Key, e => (string)e.Value);
        foreach (var s in settings ?? new Dictionary<string, string>()) all[s.Key] = s.Value;
        dataFolder ??= all.GetValueOrDefault("LORVAVIA_DATA") ?? Path.Combine(Path.GetTempPath(), "lorvavia-phone");
        if (Current != null) throw new InvalidOperationException("a phone is already running; stop it first");
        var phone = new Phone(dataFolder, all, print);
        Current = phone;
        try { phone.Loop.Invoke(phone.Boot); }
        catch { phone.Stop(); throw; }
        phone.Settle(always: true);
        return phone;
    }

    void Boot()
    {
        DispatcherProvider.SetCurrent(PhoneDispatcherProvider.Instance);
        if (Settings.GetValueOrDefault("LORVAVIA_CULTURE") is { Length: > 0 } culture)
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Device = new PhoneDevice(DataFolder, Settings) { Print = r => Say("~ " + r) };
        Device.Install(Loop);
        AppServices.Install();
        MauiApp = AppServices.CreateMauiApp();
        Display = new Screen(MauiApp.Services) { Print = Say };
        App = (Application)MauiApp.Services.GetRequiredService<IApplication>();
        Window = (Window)((IApplication)App).CreateWindow(new ActivationState(Display.Context));
        Display.Attach(App, Window);
        finger = new Finger(Window);
        IWindow w = Window;
        w.Created();
        w.Activated();
        w.Resumed();
    }

    /// <summary>Notes a request of a device or platform service.</summary>
    public void Note(string request) => Device.Note(request);

    void Say(string line)
    {
        lock (output) output.Add(line);
        Print(line);
    }

    public void WaitIdle()
    {
        if (!Loop.WaitIdle()) Say("! the app is still busy after 30 s");
    }

    /// <summary>Runs code on the phone's UI thread (where the app's objects live).</summary>
    public T Run<T>(Func<T> work) => Loop.Invoke(work);
    public void Run(Action work) => Loop.Invoke(work);

    /// <summary>The current page: its title, the texts shown and the menu entries.</summary>
    public ScreenShot Screen => Run(finger.Look);
    public IReadOnlyList<Dialog> Dialogs => Display.Dialogs;
    /// <summary>The dialog on top, waiting for an answer, or null.</summary>
    public Dialog Dialog => Display.TopDialog;

    void Settle(bool always = false)
    {
        WaitIdle();
        var shot = Screen.ToString();
        if (always || shot != lastPrinted) Say(shot.TrimEnd('\n'));
        lastPrinted = shot;
    }

    string Touch(Func<string> act)
    {
        if (Dialog is { } open) throw new InvalidOperationException("a dialog is open: " + open);
        var said = Run(act);
        Say("> " + said);
        Settle();
        return said;
    }

    public string Tap(string what) => Touch(() => finger.Tap(what));
    public string Type(string name, string text) => Touch(() => finger.Type(name, text));
    public string Pick(string name, string choice) => Touch(() => finger.Pick(name, choice));
    public string Back() => Touch(() => finger.Back());

    /// <summary>The home button: the app goes to the background.</summary>
    public string Home() => Touch(() => { IWindow w = Window; w.Deactivated(); w.Stopped(); return "home: the app is in the background"; });

    /// <summary>The app switcher: the app comes back to the front.</summary>
    public string Resume() => Touch(() => { IWindow w = Window; w.Resumed(); w.Activated(); return "resumed the app"; });

    /// <summary>Answers the dialog on top with one of its buttons (a prompt also takes the typed text).</summary>
    public string Answer(string button)
    {
        var d = Dialog ?? throw new InvalidOperationException("no dialog is open");
        if (d.Kind != "prompt" && !d.Buttons.Contains(button))
            throw new InvalidOperationException($"the dialog has no button \"{button}\": {d}");
        Run(() => d.Give(button));
        Say($"> answered {button}");
        Settle();
        return button;
    }

    public void Show() { Settle(always: true); foreach (var d in Dialogs.Where(d => d.Pending)) Say(d.ToString()); }

    /// <summary>One typed line: tap, type, pick, back, home, resume, answer or show.</summary>
    public void Do(string line)
    {
        var parts = line.Trim().Split(' ', 2);
        var rest = parts.Length > 1 ? parts[1].Trim() : "";
        string First() => rest.Split(' ', 2)[0];
        string Second() => rest.Split(' ', 2) is { Length: 2 } p ? p[1] : "";
        try
        {
            switch (parts[0])
            {
                case "tap": Tap(rest); break;
                case "type": Type(First(), Second()); break;
                case "pick": Pick(First(), Second()); break;
                case "back": Back(); break;
                case "home": Home(); break;
                case "resume": Resume(); break;
                case "answer": Answer(rest); break;
                case "show": Show(); break;
                case "": break;
                default: Say("! use: tap <name or text> | type <name> <text> | pick <name> <index or text> | back | home | resume | answer <button> | show"); break;
            }
        }
        catch (Exception e) { Say("! " + (e.InnerException ?? e).Message); }
    }

    /// <summary>The app goes to sleep and the phone stops; a new phone may start on the same data.</summary>
    public void Stop()
    {
        if (Current != this) return;
        try
        {
            WaitIdle();
            if (Window != null)
                Run(() => { IWindow w = Window; w.Deactivated(); w.Stopped(); w.Destroying(); });
            WaitIdle();
        }
        catch (Exception e) { Say("! " + e.Message); }
        Loop.Stop();
        MauiApp?.Dispose();
        Current = null;
    }

    public void Dispose() => Stop();
}
