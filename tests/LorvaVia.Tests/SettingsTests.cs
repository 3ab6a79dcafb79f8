/*
 * Drives the app through the PhoneTest base to check the Settings page, the SOS contact and SOS
 * page, the dialogs shown at start-up, and the hidden switch between test and release server
 * addresses. Each test starts the phone, acts with Phone.Tap, Type and Back, and answers the
 * expected dialogs with Answer. It then checks the visible texts, the open page and the requests
 * the phone recorded. Values put into Settings before a start, such as location, culture and
 * version, fix what the started app works with.
 */
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>Settings, SOS, the start-up dialogs and the debug/release switch.</summary>
public class SettingsTests : PhoneTest
{
    /// <summary>
    /// Store page the launcher must open when the new-version offer is accepted; the version test
    /// looks for it in the recorded requests.
    /// </summary>
    const string StorePage = "https://play.google.com/store/apps/details?id=cz.obvefen.LorvaVia";

    /// <summary>
    /// A null name or number means the field is empty, so the expected text ends with the resource
    /// label in parentheses. For example, a null name expects a text ending in ": (" +
    /// Res.SettingSosName + ")".
    /// </summary>
    static void Shows(IReadOnlyList<string> texts, string name, string number)
    {
        Assert.Contains(texts, t => t.EndsWith(": " + (name ?? $"({Res.SettingSosName})")));
        Assert.Contains(texts, t => t.EndsWith(": " + (number ?? $"({Res.SettingSosNumber})")));
    }

    [Fact]
    public void SettingsKeepTheSosContactAndReminderSwitchAfterRestart()
    {
        StartPastDialogs();
        Phone.Tap(Res.Setting);
        // The Settings page shows the app version with its build, here 1.0.1.
        Assert.Contains("1.0.1", Phone.Screen.Texts);
        Phone.Tap("swtRemindSos");
        Phone.Type("txtSosPersonName", "Eva Nováková");
        Phone.Type("txtSosPersonNumber", "+420602123456");
        Phone.Back();

        Phone.Tap(Res.Setting);
        Assert.Contains("swtRemindSos: on", Phone.Screen.Texts);
        Shows(Phone.Screen.Texts, "Eva Nováková", "+420602123456");

        // A second start must read both values back, and with a contact stored no dialog is
        // waiting.
        StartPhone();
        Assert.Null(Phone.Dialog);
        Phone.Tap(Res.Setting);
        Assert.Contains("swtRemindSos: on", Phone.Screen.Texts);
        Shows(Phone.Screen.Texts, "Eva Nováková", "+420602123456");
    }

    [Fact]
    public void InvalidSosNumberIsNotStoredAndOffersDeletion()
    {
        StartPastDialogs();
        Phone.Tap(Res.Setting);
        Phone.Type("txtSosPersonName", "Eva");
        // The letter makes the number invalid, so it must not be kept.
        Phone.Type("txtSosPersonNumber", "602 12x");
        Phone.Back();
        // Leaving the page with a bad number raises an error dialog with exactly two buttons, in
        // this order.
        Assert.Equal(new[] { Res.OK, Res.DeleteNumber }, Phone.Dialog?.Buttons);
        // OK drops only the number: the next check still finds the name.
        Answer(Res.Error, Res.OK);

        Phone.Tap(Res.Setting);
        Shows(Phone.Screen.Texts, "Eva", null);
        Phone.Type("txtSosPersonNumber", "abc");
        Phone.Back();
        // Choosing DeleteNumber clears the name as well, so both fields fall back to their labels.
        Answer(Res.Error, Res.DeleteNumber);
        Phone.Tap(Res.Setting);
        Shows(Phone.Screen.Texts, null, null);

        // Without a number the SOS page shows the message instead of calling or texting.
        Phone.Tap(Res.SosCall);
        Phone.Tap("btnPhoneCall");
        Answer(Res.Error, Res.OK);
        Phone.Tap("btnSosSms");
        Answer(Res.Error, Res.OK);
        // Neither button may have reached the dialer or the SMS app.
        Assert.DoesNotContain(Phone.Requests, r => r.StartsWith("dialer") || r.StartsWith("sms"));
    }

    [Fact]
    public void SosCallsAndTextsTheContactWithTheMapLink()
    {
        // A fixed location and culture make the SMS text and the shown number predictable.
        Settings["LORVAVIA_LOCATION"] = "50.087451,14.420671";
        Settings["LORVAVIA_CULTURE"] = "cs-CZ";
        SignIn();
        Phone.Tap(Res.Setting);
        Assert.Contains(Res.Pin, Phone.Screen.Texts); // the sign-in methods of a signed-in user
        Phone.Type("txtSosPersonName", "Eva");
        Phone.Type("txtSosPersonNumber", "602123456");
        Phone.Back();

        Phone.Tap("moreTileBtn");
        Phone.Tap("btnSos");
        Assert.Equal(nameof(View.SosPage), Phone.Screen.Page);
        Assert.Contains("Eva", Phone.Screen.Texts);
        // The number typed as nine digits is shown in groups of three, while the requests below
        // carry it without spaces.
        Assert.Contains("602 123 456", Phone.Screen.Texts);
        Phone.Tap("btnPhoneCall");
        Phone.Tap("btnSosSms");
        Phone.Tap("btnCallCentrum");
        Phone.Tap("btnSos112");
        // The filtered requests must keep tap order: a call to the contact, then an SMS. The SMS
        // holds the signed-in person's name, the help request, the position label and a map link
        // built from the location. After that come the fixed centre number and 112.
        Assert.Equal(new[]
        {
            "dialer: 602123456",
            $"sms: 602123456 Jan Novák {Res.SosHelpRequest} {Res.SosPosition} http://maps.google.com/?q=50.087451,14.420671",
            "dialer: +420555000111",
            "dialer: 112",
        }, Phone.Requests.Where(r => r.StartsWith("dialer") || r.StartsWith("sms")));
    }

    [Fact]
    public void SosReminderOpensSettingsAndTheStoreOffersOnlyANewerVersion()
    {
        // This sets the version the app reports. Below the store's 1.0.0 it makes the app offer an
        // update.
        Settings["LORVAVIA_VERSION"] = "0.9";
        StartPhone();
        Answer(Res.NewVersion, Res.Update);
        Assert.Contains("launcher: " + StorePage, Phone.Requests);
        // The SOS reminder follows the offer; Set opens the Settings page.
        Answer(Res.SOSDialogTitle, Res.Set);
        Assert.Equal(nameof(View.NastaveniPage), Phone.Screen.Page);
        // The version note comes last, as version plus build.
        Answer("0.9.1", Res.OK);
        Phone.Tap("swtRemindSos");

        // The store has 1.0.0, as the app now: no offer; the reminder is switched off.
        Settings["LORVAVIA_VERSION"] = "1.0";
        StartPhone();
        // A new version brings the once-per-version note back, now as 1.0.1.
        Answer("1.0.1", Res.OK);
        Assert.Null(Phone.Dialog);
        // The store page was still fetched for the comparison, even though no offer followed.
        Assert.Contains("http: GET /store/apps/details?id=cz.obvefen.LorvaVia", Phone.Requests);
    }

    [Fact]
    public void SixLogoTapsSwitchBetweenTestAndReleaseAddresses()
    {
        StartPastDialogs();
        for (var i = 0; i < 5; i++) Phone.Tap("imgLogoEvbelio");
        Assert.Null(Phone.Dialog);
        // Five taps do nothing; the sixth switches to debug mode and announces it.
        Phone.Tap("imgLogoEvbelio");
        Answer(Res.DebugMode, Res.OK);
        Phone.Tap(Res.LinkToPortal);
        // In test mode the portal link and GetServiceUrl both point at the test host on port 1443.
        Assert.Equal("web view: https://mptest.insurer.example:1443", Phone.Requests[^1]);
        Assert.Equal("https://mptest.insurer.example:1443", Phone.Run(() => App.InMemory.GetServiceUrl()));

        Phone.Back();
        // Six more taps switch back to release.
        for (var i = 0; i < 6; i++) Phone.Tap("imgLogoEvbelio");
        Answer(Res.ReleaseMode, Res.OK);
        Phone.Tap(Res.LinkToPortal);
        Assert.Equal("web view: https://mp.insurer.example", Phone.Requests[^1]);
        // In release the web view gets the host without a port, while GetServiceUrl reports an
        // explicit 443.
        Assert.Equal("https://mp.insurer.example:443", Phone.Run(() => App.InMemory.GetServiceUrl()));
    }
}
