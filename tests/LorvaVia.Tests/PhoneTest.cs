using LorvaVia.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using PhoneHost;
using Xunit;
using Res = LorvaVia.Properties.Resources;

// The app keeps static state (App.Users, App.DB, ...), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvaVia.Tests;

/// <summary>
/// Base of the app's tests: each test gets a fresh phone data folder; the phone is stopped at the
/// end.
/// </summary>
public abstract class PhoneTest : IDisposable
{
    /// <summary>The stand-in insurer server, started once on a free loopback port.</summary>
    static readonly Lazy<WebApplication> Server = new(() => InsurerServer.StartAsync().GetAwaiter().GetResult());
    static readonly Lazy<string> ServerUrl = new(() => Server.Value.Urls.First());

    /// <summary>What the stand-in server received and keeps (applications, complaints, uploads).</summary>
    protected static InsurerStore Store => Server.Value.Services.GetRequiredService<InsurerStore>();

    protected readonly string DataFolder = Directory.CreateTempSubdirectory("lorvavia-test-").FullName;
    protected Phone Phone;

    /// <summary>Phone settings a test gives the phones it starts (LORVAVIA_LOCATION, ...; may replace the server).</summary>
    protected readonly Dictionary<string, string> Settings = new();

    protected Phone StartPhone()
    {
        Phone?.Stop();
        var settings = new Dictionary<string, string> { ["LORVAVIA_SERVER"] = ServerUrl.Value };
        foreach (var s in Settings) settings[s.Key] = s.Value;
        Phone = Phone.Start(DataFolder, settings);
        return Phone;
    }

    /// <summary>Starts the phone and answers the start-up dialogs of a first start.</summary>
    protected void StartPastDialogs()
    {
        StartPhone();
        Answer(Res.SOSDialogTitle, Res.Later);
        Answer($"{AppInfo.VersionString}.{AppInfo.BuildString}", Res.OK);
    }

    /// <summary>
    /// Starts a fresh phone, pairs it with a seed code, sets PIN 1234 and signs in; ends on the
    /// home screen of the signed-in person.
    /// </summary>
    protected void SignIn(string pairCode = "123456")
    {
        StartPastDialogs();
        Phone.Tap(Res.Login);
        Phone.Tap("btnLogin");
        Phone.Type("numCodeTE", pairCode);
        Phone.Tap("pairBtn");
        Answer(Res.Success, Res.OK);
        SetPin();
        Phone.Tap(Res.Login);
        Phone.Type("txtPin", "1234");
        Phone.Tap("btnLogin");
        Assert.Equal(nameof(View.FavoritePage), Phone.Screen.Page);
    }

    /// <summary>Chooses PIN in the offered sign-in methods and sets 1234.</summary>
    protected void SetPin()
    {
        Phone.Tap(Res.Pin);
        Phone.Type("txtNewPin", "1234");
        Phone.Type("txtRepeatPin", "1234");
        Phone.Tap("btnChange");
        Answer(Res.Success, Res.OK);
    }

    /// <summary>The address the phone's web view last loaded.</summary>
    protected string FormAddress() => Phone.Requests.Last(r => r.StartsWith("web view: "))["web view: ".Length..];

    /// <summary>Answers the dialog on top, which must have the given title.</summary>
    protected void Answer(string title, string button)
    {
        Assert.Equal(title, Phone.Dialog?.Title);
        Phone.Answer(button);
    }

    public void Dispose()
    {
        Phone?.Stop();
        Directory.Delete(DataFolder, true);
    }
}
