/*
 * Checks through the phone driver of PhoneTest that, after sign-in, the user button opens the
 * basic-data page with the record the server holds for the paired person, and that switching to
 * another entrusted person makes the app show that person's record. After finds a label among the
 * screen texts in their order and returns the next text, so each assertion depends on a label and
 * its value being neighbouring texts.
 */
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>The basic data of the signed-in person and switching to an entrusted person.</summary>
public class BasicDataTests : PhoneTest
{
    /// <summary>The text shown right after a label (the value of a labelled row).</summary>
    string After(string label) => Phone.Screen.Texts.SkipWhile(t => t != label).Skip(1).FirstOrDefault();

    [Fact]
    public void BasicDataShowsThePersonsRecord()
    {
        SignIn();

        Phone.Tap("btnUzivatel");

        var texts = Phone.Screen.Texts;
        Assert.Equal(nameof(View.ZakladniUdajePage), Phone.Screen.Page);
        Assert.Equal("Jan Novák", texts[0]);
        // After returns null when the label isn't on screen, so a missing row fails as a mismatch
        // against null rather than throwing.
        Assert.Equal("8005121234", After(Res.InsuranceNumber));
        Assert.Equal("Dlouhá 12/5\n110 00 Praha", After(Res.MainAddress));
        Assert.Equal("Dlouhá 12/5\n110 00 Praha", After(Res.SecondaryAddress));
        Assert.Equal("+420601234567", After(Res.PhoneNumber));
        Assert.Equal("jan.novak@example.cz", After(Res.Email));
        Assert.Equal("123456789/0100", After(Res.BankAccountNumber));
        Assert.Equal("Zaměstnanec", After(Res.PayCategory));
        Assert.Equal("80203000010012345678", After(Res.EHIC));
        // With no representative the row shows the NotSpecified resource, not an empty text.
        Assert.Equal(Res.NotSpecified, After(Res.LegalRepresentatives));
        Assert.Equal(Res.Yes, After(Res.Membership));
        Assert.Equal(Res.Yes, After(Res.RegistryIdentified));
        Assert.Equal(Res.No, After(Res.Insolvency));
        Assert.Equal(Res.No, After(Res.Debt));
        // By now the request log must hold the POST to the debt info path.
        Assert.Contains("http: POST /ipp-platform-web/info/dluh", Phone.Requests);
    }

    [Fact]
    public void SwitchingToTheSecondEntrustedPersonShowsTheirNameAndData()
    {
        SignIn();
        // A blank card is put in memory first, so the null check after the switch shows that
        // switching cleared it, not that it was never loaded.
        Phone.Run(() => App.InMemory.Prukaz = new Model.DtoModel.Prukaz());

        Phone.Tap(Res.SwitchUser);
        // Each person in the switch list is a name followed by an empty text, the signed-in person
        // first.
        Assert.Equal(new[] { "Jan Novák", "", "Eliška Nováková", "", "Josef Novák", "" }, Phone.Screen.Texts);
        Phone.Tap("Josef Novák");

        Assert.Equal(nameof(View.FavoritePage), Phone.Screen.Page);
        Assert.Contains("Josef Novák", Phone.Screen.Texts);
        Assert.Null(Phone.Run(() => App.InMemory.Prukaz));

        Phone.Tap("btnUzivatel");
        Assert.Equal("Josef Novák", Phone.Screen.Texts[0]);
        // The page now reads the chosen person's record: the representative row names the first
        // person with their insurance number, and insolvency and debt both read yes.
        Assert.Equal("4803031234", After(Res.InsuranceNumber));
        Assert.Equal("Zahradní 7\n280 02 Kolín", After(Res.MainAddress));
        Assert.Equal("Jan Novák, 8005121234", After(Res.LegalRepresentatives));
        Assert.Equal(Res.Yes, After(Res.Insolvency));
        Assert.Equal(Res.Yes, After(Res.Debt));
    }
}
