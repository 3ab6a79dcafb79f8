/*
 * Opens the pages that show web content: a news article, the magazine, the menu's web pages and
 * the help. For each one it checks the open page and the address handed to the web view, taken as
 * the last recorded request. It also checks that the loading overlay is gone, even when the feed
 * cannot be fetched. Loading reaches the front page through the window's FlyoutPage detail and its
 * navigation stack, so it expects that structure with a LoadingPage on top.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.Tests;

/// <summary>News articles, the magazine, the web pages of the menu and the help.</summary>
public class WebPagesTests : PhoneTest
{
    /// <summary>Whether the page in front still shows its loading overlay.</summary>
    bool Loading() => Phone.Run(() => ((View.Base.LoadingPage)((NavigationPage)((FlyoutPage)Phone.Window.Page).Detail).CurrentPage).IsLoading);

    [Fact]
    public void NewsArticleAndMagazineOpenTheirWebPages()
    {
        StartPastDialogs();
        Phone.Tap(Res.News);
        Phone.Tap("Změna úředních hodin poboček");
        Assert.Equal(nameof(View.NovinkyDetailPage), Phone.Screen.Page);
        // Tapping the article title opens its detail page, which loads the article address.
        Assert.Equal("web view: https://www.insurer.example/novinky/uredni-hodiny", Phone.Requests[^1]);
        Assert.False(Loading());

        Phone.Back();
        Phone.Tap("actualMagazinBtn");
        Assert.Equal(nameof(View.MagazinPage), Phone.Screen.Page);
        Assert.Equal("web view: https://www.insurer.example/zpravodaj", Phone.Requests[^1]);
        Assert.False(Loading());
    }

    [Fact]
    public void NewsFeedThatCannotBeFetchedShowsTheErrorAndHidesTheOverlay()
    {
        // Binding to port 0 takes a free loopback port. Stopping the listener leaves the server
        // address pointing at a port nothing listens on, so the feed request fails.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        Settings["LORVAVIA_SERVER"] = "http://" + closed.LocalEndpoint;
        closed.Stop();
        StartPastDialogs();

        Phone.Tap(Res.News);
        Assert.Equal(Res.ErrorCommunication, Phone.Dialog?.Title);
        // The overlay must be hidden after the failure too.
        Assert.False(Loading());
    }

    [Fact]
    public void MenuWebPagesGetTheirAddresses()
    {
        StartPastDialogs();
        (string Entry, string Page, string Address)[] pages =
        {
            (Res.TimeAvailability, nameof(View.CasovaDostupnostPage), "https://www.healthinsurer.example/mistni-a-casova-dostupnost"),
            (Res.FindBranchOffice, nameof(View.NajdiPobocku), "https://www.insurer.example/seznam-pobocek-a-kontaktnich-mist"),
            (Res.LinkToWebPage, nameof(View.OdkazNaWebPage), "https://www.insurer.example/"),
            (Res.LinkToPortal, nameof(View.OdkazNaPortalPage), "https://mp.insurer.example"),
        };
        // Each entry is opened from the menu, checked and closed with Back, so the next one starts
        // from the same menu.
        foreach (var (entry, page, address) in pages)
        {
            Phone.Tap(entry);
            // The page title must equal the menu entry that opened it.
            Assert.Equal((page, entry), (Phone.Screen.Page, Phone.Screen.Title));
            Assert.Equal("web view: " + address, Phone.Requests[^1]);
            Assert.False(Loading());
            Phone.Back();
        }
    }

    [Fact]
    public void HelpShowsTheEmbeddedHelpPage()
    {
        StartPastDialogs();
        Phone.Tap(Res.Help);
        Assert.Equal(nameof(View.NapovedaPage), Phone.Screen.Page);
        var shown = Phone.Requests[^1];
        // The help is passed as inline HTML whose text starts with the help title and names the
        // main features.
        Assert.StartsWith("web view html: " + Res.Help, shown);
        Assert.All(new[] { Res.News, Res.HealthDiary, Res.PersonalAccount, Res.SosCall, Res.Setting }, s => Assert.Contains(s, shown));
    }
}
