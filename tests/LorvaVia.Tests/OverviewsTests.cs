/*
 * Signs in and checks the card page and the overviews page against the data the server returns. It
 * also checks the copies kept in App.InMemory and the flags in App.Users.Current.Exists. The card
 * is requested once and reused on a second opening. The overviews page lists insurance periods,
 * queries payments for a typed date range and a statement for a picked year, and reports refused
 * queries in a notification dialog that leaves nothing kept.
 */
using LorvaVia.Extensions;
using LorvaVia.View.Details;
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>The insurance card and the overviews of the signed-in person, from the insurer's service.</summary>
public class OverviewsTests : PhoneTest
{
    [Fact]
    public void InsuranceCardShowsTheSignedInPersonsCardLoadedOnce()
    {
        SignIn();
        Phone.Tap("btnPrukazka");

        var texts = Phone.Screen.Texts;
        Assert.Equal(nameof(View.PrukazkaPage), Phone.Screen.Page);
        Assert.Equal(Res.InsuranceCard, Phone.Screen.Title);
        // Each value is the text right after its label.
        Assert.Equal("Novák", texts[texts.ToList().IndexOf(Res.LastName) + 1]);
        Assert.Equal("80203000010012345678", texts[texts.ToList().IndexOf(Res.EHIC) + 1]);
        Assert.Equal("31.12.2026", texts[texts.ToList().IndexOf(Res.DateTo) + 1]);
        Assert.True(Phone.Run(() => App.Users.Current.Exists.IsPrukaz && App.InMemory.Prukaz.rodneCislo == "8005121234"));

        Phone.Back();
        Phone.Tap("btnPrukazka");
        Assert.Contains("Ing. Jan", Phone.Screen.Texts);
        // Across both openings the card request was logged exactly once.
        Assert.Single(Phone.Requests, r => r == "http: POST /ipp-platform-web/pojistenec/prukaz");
    }

    [Fact]
    public void OverviewsShowPeriodsThePaymentsOfTheRangeAndTheStatementOfTheYear()
    {
        SignIn();
        Phone.Tap("btnPrehledy");
        Assert.Equal(nameof(View.PrehledyPage), Phone.Screen.Page);
        Assert.Contains("01.09.2005 - 31.12.2015", Phone.Screen.Texts);
        Assert.Contains("01.01.2016 - ", Phone.Screen.Texts);
        Assert.True(Phone.Run(() => App.Users.Current.Exists.IsPrehledy));

        Phone.Type("dateFrom", "1.1.2026");
        Phone.Type("dateTo", "31.12.2026");
        Phone.Tap("btnPlatby");
        // A payment row is its date, a dash and the amount in ToCzCurrency format. Only payment
        // rows end in Kč, which the filter on the next line relies on.
        string Payment(string date) => $"{date} - {2500d.ToCzCurrency()}";
        Assert.Equal([Payment("08.02.2026"), Payment("08.03.2026")], Phone.Screen.Texts.Where(t => t.EndsWith("Kč")));
        Assert.Equal(2, Phone.Run(() => App.InMemory.PrehledPlatebList.Count));
        Phone.Tap(Payment("08.03.2026"));
        Assert.Equal(nameof(DetailPage), Phone.Screen.Page);
        Phone.Back();

        Phone.Pick("pickerYear", "2025");
        Phone.Tap("btnVyuctovani");
        // The statement is listed as a row titled with the Year resource and the year, and tapping
        // it opens the detail page.
        Phone.Tap($"{Res.Year} 2025");
        var texts = Phone.Screen.Texts.ToList();
        Assert.Equal(nameof(DetailPage), Phone.Screen.Page);
        Assert.Equal(240000d.ToCzCurrency(), texts[texts.IndexOf("Příjmy") + 1]);
        Assert.Equal("Přehled byl zpracován, přeplatek vrátíme na účet.", texts[texts.IndexOf(Res.Note) + 1]);
        // The kept statement holds the premium as a number, here 6480, not as formatted text.
        Assert.Equal(6480, Phone.Run(() => App.InMemory.VyuctovaniOSVC.rocniPojistne));

        // Opened again, the page shows no payments of the range searched before.
        Phone.Back();
        Phone.Back();
        Phone.Tap("btnPrehledy");
        // Payments from the earlier range aren't shown when the page is opened again.
        Assert.DoesNotContain(Phone.Screen.Texts, t => t.EndsWith("Kč"));
    }

    [Fact]
    public void RefusedOverviewsShowTheServicesMessage()
    {
        SignIn();
        Phone.Tap("btnPrehledy");

        Phone.Pick("pickerYear", "2022");
        Phone.Tap("btnVyuctovani");
        // The server's refusal reaches the notification as its message.
        Assert.Equal("Přehled OSVČ za rok 2022 nebyl nalezen.", Phone.Dialog?.Message);
        Answer(Res.Notification, Res.OK);
        // A refused statement leaves none kept in memory.
        Assert.Null(Phone.Run(() => App.InMemory.VyuctovaniOSVC));

        Phone.Type("dateFrom", "1.1.2025");
        Phone.Type("dateTo", "31.12.2024");
        Phone.Tap("btnPlatby");
        // A start date after the end date is refused with its own message, and no payment rows
        // appear.
        Assert.Equal("Datum od je pozdější než datum do.", Phone.Dialog?.Message);
        Answer(Res.Notification, Res.OK);
        Assert.DoesNotContain(Phone.Screen.Texts, t => t.EndsWith("Kč"));
    }
}
