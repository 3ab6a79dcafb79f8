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
        Assert.Equal(new[] { Res.Login, Res.Benefits, Res.News }, screen.Menu.Take(3));
        Assert.Contains(Res.Setting, screen.Menu);
        Assert.DoesNotContain(Res.Logout, screen.Menu);
        Assert.Contains(Res.PersonalAccount, screen.Texts);

        // First start: the version note, and the SOS reminder above it.
        string version = $"{AppInfo.VersionString}.{AppInfo.BuildString}";
        Answer(Res.SOSDialogTitle, Res.Later);
        Answer(version, Res.OK);
        Assert.Null(Phone.Dialog);

        // The version note comes once per version; the rating prompt on the third start.
        StartPhone();
        Answer(Res.SOSDialogTitle, Res.Later);
        Assert.Null(Phone.Dialog);

        StartPhone();
        Answer(Res.RateTitle, Res.Rate);
        Answer(Res.SOSDialogTitle, Res.Later);
        Assert.Contains(Phone.Requests, r => r.Contains("store", StringComparison.OrdinalIgnoreCase));
    }

    [Fact]
    public void LockedTileOpensTheLoginPageWhileSignedOut()
    {
        StartPhone();
        Answer(Res.SOSDialogTitle, Res.Later);
        Answer($"{AppInfo.VersionString}.{AppInfo.BuildString}", Res.OK);

        Phone.Tap("btnOsobniUcet");

        Assert.Equal(nameof(View.LoginPage), Phone.Screen.Page);
        Assert.Equal(Res.Login, Phone.Screen.Title);
        Phone.Back();
        Assert.Equal(nameof(View.FavoritePage), Phone.Screen.Page);
    }
}
