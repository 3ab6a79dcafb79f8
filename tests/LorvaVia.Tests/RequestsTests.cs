/*
 * Tests the requests and benefits pages, the web form page with its photo upload, the five-step
 * insurance application and the inbox. Results are checked against the InsurerStore, which records
 * what the server received. The store is shared with the server, so every read takes a lock on it,
 * and counts are compared with ones taken before the action because earlier tests may have stored
 * entries. Tests needing a second person call NewPhone, which empties the data folder so the next
 * start is a first start. Refusal splits the application's error dialog into one line per field,
 * to be compared with lines built from the same resource formats.
 */
using System.Text;
using System.Text.Json.Nodes;
using LorvaVia.View;
using LorvaVia.View.EditPhoto;
using LorvaVia.View.Prihlaska;
using SkiaSharp;
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

public class RequestsTests : PhoneTest
{
    /// <summary>
    /// The card-resend form is offered to a benefit member in both the requests and the benefits
    /// lists, and to a non-member in neither.
    /// </summary>
    const string CardResend = "Žádost o opětovné zaslání karty BeneFit Klubu";

    [Fact]
    public void RequestsListTheVisitorsOrThePersonsFormsAndOpenOne()
    {
        StartPastDialogs();
        Phone.Tap("btnPrihlaska");
        // Without sign-in, only two forms and the application button show.
        Assert.Equal(new[] { "Podání změny údajů", "Žádost o vydání průkazu EHIC", $"[{Res.InsuranceApplication}]" }, Phone.Screen.Texts);

        // The data folder is emptied, so SignIn pairs again from a first start.
        NewPhone();
        SignIn();
        Phone.Tap("btnPrihlaska");
        // The key forms in the page's order (one renamed), then the rest; the benefit-only forms
        // left out, the card-resend form once for this benefit member.
        Assert.Equal(new[]
        {
            "Podání změny údajů", "Žádost o vydání průkazu EHIC", "Žádost o bezdlužnost",
            "Žádost o výpis uhrazené zdravotní péče", "Prohlášení o dlouhodobém pobytu v cizině", CardResend, $"[{Res.Inbox}]", $"[{Res.InsuranceApplication}]",
        }, Phone.Screen.Texts);

        Phone.Tap("Žádost o bezdlužnost");
        Assert.Equal((nameof(FormularPage), "Žádost o bezdlužnost"), (Phone.Screen.Page, Phone.Screen.Title));
        // FormAddress gives the web view's last loaded address, and the form is picked by its kod
        // query value.
        Assert.EndsWith("/Portal/FormularePojistenec/Formular?kod=bezdluznost", FormAddress());
        // The form page's only text is its file input.
        Assert.Equal(new[] { "[file input]" }, Phone.Screen.Texts);
        Phone.Back();
        Phone.Tap("btnInbox");
        Assert.Equal(nameof(SchrankaPage), Phone.Screen.Page);
    }

    [Fact]
    public void BenefitsListTheBenefitFormsAndFixedPagesForAMemberAndANonMember()
    {
        string[] forms = { "Žádost o příspěvek z fondu prevence", "Žádost o příspěvek z programu Rodina vojáka" };
        string[] pages = { "Přehled příspěvků na prevenci", "Slevy v BeneFit Klubu" };
        SignIn();
        Phone.Tap(Res.Benefits);
        Assert.Equal(nameof(BenefityPage), Phone.Screen.Page);
        // The forms come first, then the fixed pages, then the card-resend form for this member.
        Assert.Equal([.. forms, .. pages, CardResend], Phone.Screen.Texts);

        // Petr Svoboda is no member: he is offered the club's application in place of the
        // card-resend form, which his requests leave out too.
        NewPhone();
        SignIn("654321");
        Phone.Tap(Res.Benefits);
        Assert.Equal([.. forms, .. pages, "Přihláška do BeneFit Klubu"], Phone.Screen.Texts);
        Phone.Tap("Přihláška do BeneFit Klubu");
        // For a non-member the club application loads in the web view, and no loading text stays
        // on screen.
        Assert.Equal("https://www.insurer.example/prihlaska-od-benefit-klubu", FormAddress());
        Assert.DoesNotContain("(loading)", Phone.Screen.Texts);
        Phone.Back();
        Phone.Back();
        Phone.Tap("btnPrihlaska");
        Assert.Contains("Žádost o bezdlužnost", Phone.Screen.Texts);
        // The non-member's requests keep the other forms but leave out the card-resend form.
        Assert.DoesNotContain(CardResend, Phone.Screen.Texts);
    }

    [Fact]
    public void WebFormTakesAPhotoTurnedAsAOnePagePdfAndUploadsIt()
    {
        // A blank 40 by 20 PNG is written into the data folder and given to the phone through
        // LORVAVIA_PHOTO before it starts, as the photo that capture returns.
        var photo = Path.Combine(DataFolder, "photo.png");
        using (var bitmap = new SKBitmap(40, 20))
        using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
            File.WriteAllBytes(photo, data.ToArray());
        Settings["LORVAVIA_PHOTO"] = photo;
        SignIn();
        Phone.Tap("btnPrihlaska");
        Phone.Tap("Žádost o bezdlužnost");
        int before;
        // The file count is taken under the lock before any upload, so the test can later assert
        // exactly one more.
        lock (Store) before = Store.Soubory.Count;

        // The page's file input opens the photo page; going back hands back and uploads nothing.
        Phone.Tap("file input");
        Assert.Equal(nameof(RotatePhotoPage), Phone.Screen.Page);
        // Going back from the photo page returns to the form.
        Phone.Tap(Res.Back);
        Assert.Equal(nameof(FormularPage), Phone.Screen.Page);
        Assert.DoesNotContain(Phone.Requests, r => r.StartsWith("upload:"));

        Phone.Tap("file input");
        Phone.Tap(Res.TakePhoto);
        // One rotation turns the 40-wide, 20-high photo upright, which is why the PDF page below
        // is 20 wide and 40 high.
        Phone.Tap(Res.Rotate);
        Phone.Tap(Res.Save);
        Assert.Equal(nameof(FormularPage), Phone.Screen.Page);
        Assert.Contains("capture photo", Phone.Requests);
        var pdf = Path.Combine(Phone.Run(() => FileSystem.CacheDirectory), "photo.pdf");
        // The cache folder holds exactly one PDF, photo.pdf.
        Assert.Equal(new[] { pdf }, Directory.GetFiles(Path.GetDirectoryName(pdf), "*.pdf"));

        // The PDF went to the portal in the form page's session; the phone printed the answer.
        Assert.Contains(Phone.Requests, r => r.StartsWith("upload: {") && r.Contains("\"nazev\":\"photo.pdf\""));
        lock (Store)
        {
            Assert.Equal(before + 1, Store.Soubory.Count);
            var stored = Store.Soubory.Last();
            // The stored file carries a non-empty session beside its bytes, which must equal the
            // cached PDF.
            Assert.False(string.IsNullOrEmpty(stored.Session));
            Assert.Equal(File.ReadAllBytes(pdf), stored.Data);
            // Latin1 maps each byte to one character, so the PDF markers can be searched as text
            // whatever the binary content is.
            var text = Encoding.Latin1.GetString(stored.Data);
            Assert.StartsWith("%PDF", text);
            // Count 1 means the PDF has a single page.
            Assert.Contains("/Count 1", text);
            Assert.Contains("/MediaBox [0 0 20 40]", text);
        }
    }

    [Fact]
    public void InsuranceApplicationRunsItsFiveStepsAndTheServerStoresIt()
    {
        StartPastDialogs();
        int before;
        lock (Store) before = Store.Prihlasky.Count;
        OpenApplication();
        BasicDataStep();
        PermanentAddress();
        // With the same-address switch on, the sent contact address copies the permanent one, as
        // the two matching assertions show.
        Phone.Tap("swtSameAddress");
        LastSteps();

        // The success dialog's title and button are both the OK resource, and the app then lands
        // on ZadostiPage.
        Answer(Res.OK, Res.OK);
        Assert.Equal(nameof(ZadostiPage), Phone.Screen.Page);
        lock (Store)
        {
            Assert.Equal(before + 1, Store.Prihlasky.Count);
            var sent = Store.Prihlasky.Last();
            var p = sent["prihlaskaPojistence"];
            // The application carries a non-empty device id beside the person's data.
            Assert.False(string.IsNullOrEmpty((string)sent["idZarizeni"]));
            // Name, birth date, insurance number and gender are joined into one string so that a
            // single assertion compares them all.
            Assert.Equal("Karel Dvořák 1990-01-01 9001011234 MUZ",
                $"{p["zakladniIdentifikace"]["jmeno"]} {p["zakladniIdentifikace"]["prijmeni"]} {p["zakladniIdentifikace"]["datumNarozeni"]} {p["zakladniIdentifikace"]["cisloPojistence"]} {p["adresaTrvalaDalsiUdaje"]["pohlavi"]}");
            Assert.Equal("Krátká 5 Praha 11000", Address(p["adresaTrvalaDalsiUdaje"]["adresa"]));
            Assert.Equal("Krátká 5 Praha 11000", Address(p["adresaKontaktniDalsiUdaje"]["adresa"]));
            Assert.Equal("+420601000111 111", $"{p["adresaKontaktniDalsiUdaje"]["telefon"]} {p["dosavadniPojistovna"]["kod"]}");
            // No representative was entered for an adult, so the node is null.
            Assert.Null(p["zakonnyZastupce"]);
        }
    }

    [Fact]
    public void InsuranceApplicationSendsTheContactAddressItsFieldsShow()
    {
        StartPastDialogs();
        OpenApplication();
        BasicDataStep();
        PermanentAddress();
        Phone.Type("txtSecondStreet", "Nová");
        Phone.Type("txtSecondDescriptiveNumber", "8");
        Phone.Type("txtSecondDistrict", "Brno");
        Phone.Type("txtSecondPostalCode", "60200");

        // Switched to the same address and back: the contact fields still show the typed address.
        Phone.Tap("swtSameAddress");
        // After two taps the typed contact fields must survive, and the sent contact address is
        // the typed one.
        Phone.Tap("swtSameAddress");
        LastSteps();

        Answer(Res.OK, Res.OK);
        lock (Store)
        {
            var p = Store.Prihlasky.Last()["prihlaskaPojistence"];
            Assert.Equal("Krátká 5 Praha 11000", Address(p["adresaTrvalaDalsiUdaje"]["adresa"]));
            Assert.Equal("Nová 8 Brno 60200", Address(p["adresaKontaktniDalsiUdaje"]["adresa"]));
        }
    }

    [Fact]
    public void InsuranceApplicationStepsRefuseMissingOrWrongFields()
    {
        StartPastDialogs();
        OpenApplication();
        Phone.Tap("btnNext");
        // A refusal has one line per missing field, built with InvalidFieldFormat in the step's
        // field order.
        Assert.Equal(Missing(Res.FirstName, Res.LastName, InsuranceNumber, Res.Gender), Refusal());
        Phone.Type("txtFirstName", "Ema");
        Phone.Type("txtLastName", "Malá");
        Phone.Type("txtInsuranceNumber", "2555101234");
        Phone.Pick("genderPicker", "Žena");
        Phone.Tap("btnNext");

        Phone.Tap("btnNext");
        Assert.Equal(Missing(Res.Street, Res.DescriptiveNumber, Res.PostalCode, Res.District), Refusal());
        Phone.Type("txtStreet", "Krátká");
        Phone.Type("txtDescriptiveNumber", "5");
        Phone.Type("txtDistrict", "Praha");
        // A four-digit postal code is filled but wrong, so it is refused with InvalidFieldValue
        // instead of the missing-field format.
        Phone.Type("txtPostalCode", "1100");
        Phone.Tap("btnNext");
        Assert.Equal(new[] { string.Format(Res.InvalidFieldValue, Res.PostalCode) }, Refusal());
        Phone.Type("txtPostalCode", "11000");
        Phone.Tap("btnNext");

        Phone.Tap("btnNext");
        Assert.Equal(Missing(Res.HealthInsuranceCode, Res.PhoneNumber), Refusal());
        Phone.Pick("pickerHealthInsuranceCode", "Narození");
        Phone.Type("txtPhoneNumber", "+420601000111");
        Phone.Tap("btnNext");

        // Born today, so under 18: the legal representative is required.
        Phone.Tap("btnNext");
        // The representative step asks for first name, last name and insurance number, but not
        // gender.
        Assert.Equal(Missing(Res.FirstName, Res.LastName, InsuranceNumber), Refusal());
        Phone.Type("txtFirstName", "Jana");
        Phone.Type("txtLastName", "Malá");
        Phone.Type("txtInsuranceNumber", "8555101234");
        Phone.Tap("btnNext");

        // Nothing is sent without the consent.
        Assert.Equal($"\"btnSend\" is not enabled", Phone.Tap("btnSend"));
        Assert.Equal(nameof(P_SouhlasSGDPR), Phone.Screen.Page);
        Assert.DoesNotContain(Phone.Requests, r => r.Contains("pojistenec/prihlaska"));
    }

    [Fact]
    public void InboxListsMessagesWithDetailsAndOpensAndSharesTheDocument()
    {
        SignIn();
        Phone.Tap(Res.Inbox);
        Assert.Equal(nameof(SchrankaPage), Phone.Screen.Page);
        var texts = Phone.Screen.Texts.ToList();
        // The prevention request is listed before the debt request.
        Assert.True(texts.IndexOf("Žádost o příspěvek z fondu prevence") < texts.IndexOf("Žádost o bezdlužnost"));
        // The reply's title isn't in the list. It appears only once the message is opened.
        Assert.DoesNotContain("Potvrzení o bezdlužnosti č. 3/2026", texts);
        // The list page made exactly two detail requests.
        Assert.Equal(2, Phone.Requests.Count(r => r == "http: POST /ipp-platform-web/schrankaApi/detail"));

        Phone.Tap("Žádost o bezdlužnost");
        Assert.Contains("Prosím o potvrzení o bezdlužnosti.", Phone.Screen.Texts);
        Assert.Contains("Potvrzení o bezdlužnosti č. 3/2026", Phone.Screen.Texts);
        byte[] document;
        lock (Store)
            document = Convert.FromBase64String((string)Store.Osoba(1001)["schranka"][0]["zpravy"][1]["dokument"]);

        Phone.Tap("btnOpen");
        var cache = Phone.Run(() => FileSystem.CacheDirectory);
        // Opening writes the document into the cache folder as 9001.pdf and logs an open of that
        // path.
        Assert.Contains("open file: " + Path.Combine(cache, "9001.pdf"), Phone.Requests);
        Assert.Equal(document, File.ReadAllBytes(Path.Combine(cache, "9001.pdf")));

        // The shared copy is named by the message; its slash becomes an underscore, so the file
        // stays in the cache folder.
        Phone.Tap("btnShare");
        Assert.Contains("share file: " + Path.Combine(cache, "Potvrzení_o_bezdlužnosti_č._3_2026_9001.pdf"), Phone.Requests);
        Assert.Equal(document, File.ReadAllBytes(Path.Combine(cache, "Potvrzení_o_bezdlužnosti_č._3_2026_9001.pdf")));
    }

    static readonly string InsuranceNumber = Res.InsuranceNumber + " (" + Res.PersonalIdentificationNumber + ")";

    /// <summary>
    /// Builds the expected refusal lines in the order the fields are given.
    /// </summary>
    static string[] Missing(params string[] fields) => fields.Select(f => string.Format(Res.InvalidFieldFormat, f)).ToArray();

    /// <summary>
    /// Joins street, number, town and postal code of a sent address, so one string comparison
    /// covers them all.
    /// </summary>
    static string Address(JsonNode a) => $"{a["ulice"]} {a["cisloPopisneOrientacni"]} {a["obec"]} {a["psc"]}";

    /// <summary>The wizard's error dialog, answered: its lines, one for each refused field.</summary>
    string[] Refusal()
    {
        var dialog = Phone.Dialog;
        Answer(Res.Error, Res.OK);
        // The dialog is taken before it is answered, and its message is split on newlines with
        // empty lines and surrounding spaces dropped.
        return dialog.Message.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    /// <summary>The wizard's first step filled for Karel Dvořák, born 1.1.1990.</summary>
    void BasicDataStep()
    {
        Phone.Type("txtFirstName", "Karel");
        Phone.Type("txtLastName", "Dvořák");
        Phone.Type("txtInsuranceNumber", "9001011234");
        Phone.Type("birthDate", "1.1.1990");
        Phone.Pick("genderPicker", "Muž");
        Phone.Tap("btnNext");
    }

    /// <summary>
    /// Fills the permanent address of the second step without moving on, so a test can still set
    /// the contact address.
    /// </summary>
    void PermanentAddress()
    {
        Phone.Type("txtStreet", "Krátká");
        Phone.Type("txtDescriptiveNumber", "5");
        Phone.Type("txtDistrict", "Praha");
        Phone.Type("txtPostalCode", "11000");
    }

    /// <summary>From the address step on: the former insurer and phone, no representative, the consent, send.</summary>
    void LastSteps()
    {
        Phone.Tap("btnNext");
        // This entry is sent as former insurer code 111, as the first application test reads back.
        Phone.Pick("pickerHealthInsuranceCode", "111 - Všeobecná (VZP ČR)");
        Phone.Type("txtPhoneNumber", "+420601000111");
        Phone.Tap("btnNext");
        // The third next passes the representative step empty, which is accepted for an adult.
        Phone.Tap("btnNext");
        // The consent switch must be on before the send button can be tapped.
        Phone.Tap("swtSouhlas");
        Phone.Tap("btnSend");
    }

    /// <summary>The wizard starts from the requests page's button.</summary>
    void OpenApplication()
    {
        Phone.Tap("btnPrihlaska");
        Phone.Tap("btnApplication");
        // The wizard's first step is P_ZakladniUdaje.
        Assert.Equal(nameof(P_ZakladniUdaje), Phone.Screen.Page);
    }

    /// <summary>Another phone's first start: the data folder emptied.</summary>
    void NewPhone()
    {
        // The phone is stopped before its folder is deleted. The folder is then created again,
        // because Dispose deletes DataFolder at the end and the next start writes into it.
        Phone.Stop();
        Directory.Delete(DataFolder, true);
        Directory.CreateDirectory(DataFolder);
    }
}
