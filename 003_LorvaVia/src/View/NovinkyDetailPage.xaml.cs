/*
 * Shows a web page in a WebView, covering it with a loading overlay until navigation completes.
 */
using System.Timers;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Timer = System.Timers.Timer;
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class NovinkyDetailPage
{
    public NovinkyDetailPage()
    {
        InitializeComponent();
    }

    public NovinkyDetailPage(string link)
    {
        InitializeComponent();
        // The overlay goes up before the source is set, so it is showing when the load begins.
        ShowLoadingOverlay();
        webView.Source = link;
    }

    private void Handle_Navigated(object sender, WebNavigatedEventArgs e)
    {
        // Hides the overlay whatever the navigation result, including failures.
        HideLoadingOverlay();
    }
}
