/*
 * Shows a web page of branches in a WebView and keeps the loading overlay over it until a
 * navigation completes.
 */
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class NajdiPobocku : LoadingPage
{
    public NajdiPobocku()
    {
        InitializeComponent();
        
        ShowLoadingOverlay();
        
        najdiPobockuWebView.Source = "https://www.insurer.example/seznam-pobocek-a-kontaktnich-mist";
    }

    private void najdiPobockuWebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        // Navigated fires after every navigation, so the first finished page load removes the
        // overlay.
        HideLoadingOverlay();
    }
    
}
