/*
 * Checks what a start shows: the home page with its menu and tiles, and the start-up dialogs and
 * their order over three starts. It also covers the locked personal-account tile, a setting that
 * survives a restart, and the news feed. Each test starts the phone and checks the screen, the
 * dialogs and the recorded requests.
 */
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

public class StartTests : PhoneTest
{
    [Fact]
    public void HomeScreenShowsMenuAndTilesAndTheStartDialogs()
    {
        StartPhone();
        var screen = Phone.Screen;
        Assert.Equal(nameof(View.FavoritePage), screen.Page);
        Assert.Equal(Res.Menu, screen.Title);
        // While signed out, the menu opens with Login, Benefits and News, in that order.
        Assert.Equal(new[] { Res.Login, Res.Benefits, Res.News }, screen.Menu.Take(3));
        Assert.Contains(Res.Setting, screen.Menu);
        Assert.DoesNotContain(Res.Logout, screen.Menu);
        Assert.Contains(Res.PersonalAccount, screen.Texts);

        // First start: the version note, and the SOS reminder above it.
        string version = $"{AppInfo.VersionString}.{AppInfo.BuildString}";
        // The SOS reminder is answered first because it sits above the version note.
        Answer(Res.SOSDialogTitle, Res.Later);
        Answer(version, Res.OK);
        Assert.Null(Phone.Dialog);

        // The version note comes once per version; the rating prompt on the third start.
        StartPhone();
        Answer(Res.SOSDialogTitle, Res.Later);
        Assert.Null(Phone.Dialog);

        StartPhone();
        // On the third start the rating prompt comes before the SOS reminder, and Rate opens the
        // store review page.
        Answer(Res.RateTitle, Res.Rate);
        Answer(Res.SOSDialogTitle, Res.Later);
        Assert.Contains(Phone.Requests, r => r.StartsWith("store review page"));
    }

    [Fact]
    public void LockedTileOpensTheLoginPageWhileSignedOut()
    {
        StartPastDialogs();

        Phone.Tap("btnOsobniUcet");

        Assert.Equal(nameof(View.LoginPage), Phone.Screen.Page);
        Assert.Equal(Res.Login, Phone.Screen.Title);
        Phone.Back();
        Assert.Equal(nameof(View.FavoritePage), Phone.Screen.Page);
    }

    [Fact]
    public void CalendarExportSwitchedOffStaysOffAfterRestart()
    {
        StartPastDialogs();
        Phone.Tap(Res.Setting);
        Assert.Contains("swtExportToCalendar: on", Phone.Screen.Texts);
        // Export starts switched on, so one tap turns it off.
        Phone.Tap("swtExportToCalendar");

        StartPhone();
        Answer(Res.SOSDialogTitle, Res.Later);
        Phone.Tap(Res.Setting);
        Assert.Contains("swtExportToCalendar: off", Phone.Screen.Texts);
    }

    [Fact]
    public void NewsListsTheInsurersFeed()
    {
        StartPastDialogs();
        Phone.Tap(Res.News);
        Assert.Equal(nameof(View.NovinkyPage), Phone.Screen.Page);
        Assert.Contains("Nový příspěvek na očkování", Phone.Screen.Texts);
        // The feed is fetched from the server with a plain GET.
        Assert.Contains(Phone.Requests, r => r == "http: GET /feed.rss");
    }
}
