/*
 * Loads the fixed Const.LinkEvbeLio address in a web view, with the loading overlay up until
 * navigation completes.
 */
using LorvaVia.Properties;
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class OdkazNaWebPage : LoadingPage
{
    public OdkazNaWebPage()
    {
        InitializeComponent();

        ShowLoadingOverlay();

        odkazNaWebWebView.Source = Const.LinkEvbeLio;
    }

    private void odkazNaWebWebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        HideLoadingOverlay();
    }
}
