using LorvaVia.Extensions;
using LorvaVia.View;
using LorvaVia.View.OsobniUcet;
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>
/// The personal account of Jan Novák (seed "ucet"): loaded for the current year and the three
/// before it, so his 2022 records (a hospital stay and the spa) stay out and 2025–2026 are in.
/// </summary>
public class AccountTests : PhoneTest
{
    static string Kc(decimal amount) => $"{amount} {Res.Currency}";

    void OpenAccount(string pairCode = "123456")
    {
        SignIn(pairCode);
        Phone.Tap("btnOsobniUcet");
        Assert.Equal(nameof(OsobniUcetPage), Phone.Screen.Page);
    }

    [Fact]
    public void AccountListsTheCategoriesAndDisablesEmptyOnes()
    {
        OpenAccount();

        Assert.Contains(Phone.Requests, r => r == "http: POST /ipp-platform-web/pojistenec/ucet");
        Assert.Equal(new[] { Res.PaOverview, Res.Hospitalization, Res.AmbulanceTransport, Res.MedicinalProducts, Res.PaMedication,
            Res.Spa, Res.CareAbroad, Res.Refundance, Res.Capital, Res.RecommendedRpAppendices }, Phone.Screen.Texts.Where(t => t != ""));

        // The spa stay of 2022 is outside the period: the category opens nothing.
        Phone.Tap(Res.Spa);
        Assert.Equal(nameof(OsobniUcetPage), Phone.Screen.Page);

        Phone.Tap(Res.Refundance);
        Assert.Equal(nameof(Ou_RefundacePage), Phone.Screen.Page);
        Assert.Contains("Příspěvek na sport", Phone.Screen.Texts);
    }

    [Fact]
    public void OverviewSumsTheChosenYearAndMonthAndDrillsDown()
    {
        OpenAccount();
        Phone.Tap(Res.PaOverview);

        Phone.Pick(DateTime.Now.Year.ToString(), "2026");
        var texts = Phone.Screen.Texts.ToList();
        Assert.Equal(Kc(21400.00m), texts[texts.IndexOf($"{Res.SummaryHospitalization}:") + 1]);
        Assert.Equal(Kc(720.00m), texts[texts.IndexOf($"{Res.SummaryAmbulance}:") + 1]);
        Assert.Equal(Kc(390.00m), texts[texts.IndexOf($"{Res.SummaryDrugs}:") + 1]);
        Assert.Equal(Kc(117.00m), texts[texts.IndexOf($"{Res.SummarySurcharge}:") + 1]);
        Assert.Equal(new[] { "Fakultní nemocnice Praha", Kc(21400.00m), "Zubní ordinace Smile", Kc(720.00m) }, texts.TakeLast(4));

        // March 2026: only the dental check-up.
        Phone.Pick(Res.AllYear, Res.March);
        texts = Phone.Screen.Texts.ToList();
        Assert.Equal($"0 {Res.Currency}", texts[texts.IndexOf($"{Res.SummaryHospitalization}:") + 1]);
        Assert.Equal(new[] { "Zubní ordinace Smile", Kc(720.00m) }, texts.TakeLast(2));

        // The pharmacies of 2025 (whole year), and the records behind one of them.
        Phone.Pick(Res.March, Res.AllYear);
        Phone.Pick("2026", "2025");
        Phone.Tap(Res.SummaryPharmacies);
        Assert.Equal(new[] { "MUDr. Petra Malá", Kc(89.50m) }, Phone.Screen.Texts.TakeLast(2));
        Phone.Tap("MUDr. Petra Malá");
        Assert.Equal(nameof(Ou_SouhrnListPage), Phone.Screen.Page);
        Assert.Contains("Ibalgin 400", Phone.Screen.Texts);
    }

    [Fact]
    public void CategoryListFiltersSortsAndOpensTheDetail()
    {
        OpenAccount();
        Phone.Tap(Res.AmbulanceTransport);
        Assert.Equal(new[] { "14.2.2025 - 21.3.2026", "3 záznamy", Kc(1486.00m) }, Phone.Screen.Texts.Skip(1).Take(3));

        Phone.Tap("ico_filter");
        Assert.Equal(nameof(Ou_FilterPage), Phone.Screen.Page);
        Phone.Pick("filterPicker", "MUDr. Petra Malá");
        Phone.Pick("sortAscPicker", Res.Ascending);
        Phone.Tap("btnSave");
        var texts = Phone.Screen.Texts.ToList();
        Assert.Equal(new[] { "14.2.2025 - 5.9.2025", "2 záznamy", Kc(766.00m) }, texts.Skip(1).Take(3));
        Assert.True(texts.IndexOf("Komplexní vyšetření") < texts.IndexOf("Telefonická konzultace"));
        Assert.DoesNotContain("Zubní ordinace Smile", texts);

        Phone.Tap("ico_filter");
        Phone.Tap("btnReset");
        Assert.Contains("3 záznamy", Phone.Screen.Texts);

        Phone.Tap("Preventivní prohlídka");
        Assert.Equal(nameof(View.Details.DetailPage), Phone.Screen.Page);
        Assert.Contains("720,00 Kč", Phone.Screen.Texts);
        Assert.Contains("08888111", Phone.Screen.Texts);

        // Counted co-payments: the yearly limits of the period.
        Phone.Back();
        Phone.Back();
        Phone.Tap(Res.RecommendedRpAppendices);
        Phone.Tap(Res.Year);
        Assert.Equal(nameof(Ou_RokPage), Phone.Screen.Page);
        Assert.Equal(new[] { $"Limit pro rok 2026: {5000m.ToCzCurrency()}", $"Limit pro rok 2025: {5000m.ToCzCurrency()}" },
            Phone.Screen.Texts.Where(t => t.StartsWith("Limit")).ToArray());
    }

    [Fact]
    public void ComplaintOfTickedRecordsOpensTheServersForm()
    {
        OpenAccount();
        Phone.Tap(Res.AmbulanceTransport);

        // Rows newest first: the dental check-up, then the two records of MUDr. Petra Malá.
        Phone.Tap("complaintCheck#2");
        Phone.Tap("complaintCheck#2");
        Phone.Tap(Res.Claim);

        Assert.Equal(nameof(FormularPage), Phone.Screen.Page);
        Assert.Equal(Res.ComplaintForm, Phone.Screen.Title);
        Assert.Contains(Phone.Requests, r => r == "http: POST /ipp-platform-web/reklamace/nova");
        Assert.DoesNotContain("(loading)", Phone.Screen.Texts);
        lock (Store)
        {
            var complaint = Store.Reklamace.Last();
            Assert.Contains($"/Portal/Reklamace/Formular?id={Store.Reklamace.Count}&", FormAddress());
            Assert.Equal("MUDr. Petra Malá 07654321", $"{complaint["nazevZZ"]} {complaint["icz"]}");
            Assert.Equal(new[] { "2025-09-05 09513 Telefonická konzultace", "2025-02-14 01021 Komplexní vyšetření" },
                complaint["radky"].AsArray().Select(r => $"{r["datum"]} {r["kod"]} {r["nazev"]}"));
        }
    }

    [Fact]
    public void FilterAndComplaintRules()
    {
        OpenAccount();

        // Medicines are filtered by medicine: the filter offers all medicines first.
        Phone.Tap(Res.PaMedication);
        Phone.Tap("ico_filter");
        Assert.Contains(": " + Res.AllMedication, Phone.Screen.Texts);
        Phone.Back();
        Phone.Back();

        // Co-payments sorted by medicine name, descending.
        Phone.Tap(Res.RecommendedRpAppendices);
        Phone.Tap("Doplatek za lék");
        Phone.Tap("ico_filter");
        Phone.Pick("sortPicker", Res.PaMedication);
        Phone.Tap("btnSave");
        var texts = Phone.Screen.Texts.ToList();
        Assert.True(texts.IndexOf("02.02.2026 - 117,00 Kč") < texts.IndexOf("06.09.2025 - 62,00 Kč"));
        Phone.Back();
        Phone.Back();

        // Ticking a record of one facility hides the other facility's records and locks the filter,
        // also after the filter was saved with all facilities; unticking brings them back.
        Phone.Tap(Res.AmbulanceTransport);
        Phone.Tap("ico_filter");
        Phone.Tap("btnSave");
        Phone.Tap("complaintCheck#1");
        Assert.DoesNotContain("MUDr. Petra Malá", Phone.Screen.Texts);
        Assert.Contains("is not enabled", Phone.Tap("ico_filter"));
        Phone.Tap("complaintCheck#1");
        Assert.Equal(2, Phone.Screen.Texts.Count(t => t == "MUDr. Petra Malá"));
    }

    [Fact]
    public void TooLongFormAddressGivesTheUrlToLongMessage()
    {
        OpenAccount("654321");
        Phone.Tap(Res.AmbulanceTransport);

        // Petr Svoboda's twelve cardiology records: the first tick leaves only them.
        Phone.Tap("complaintCheck#1");
        for (int i = 2; i <= 12; i++)
            Phone.Tap($"complaintCheck#{i}");
        Phone.Tap(Res.Claim);

        Answer(Res.UrlToLong, Res.OK);
        Assert.Equal(nameof(Ou_AmbulancePage), Phone.Screen.Page);
    }
}
