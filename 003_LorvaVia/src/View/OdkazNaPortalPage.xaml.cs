/*
 * Shows the portal address from App.InMemory in a web view, with the loading overlay up until
 * navigation finishes.
 */
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class OdkazNaPortalPage : LoadingPage
{
    public OdkazNaPortalPage()
    {
        InitializeComponent();

        ShowLoadingOverlay();

        odkazNaPortalWebView.Source = App.InMemory.GetPortalUrl();
    }

    private void odkazNaPortalWebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        HideLoadingOverlay();
    }
}
