/*
 * Shows a web page in a web view, hiding it behind a loading overlay until navigation finishes.
 */
namespace LorvaVia.View;

public partial class CasovaDostupnostPage : LorvaVia.View.Base.LoadingPage 
{ 
	public CasovaDostupnostPage()
	{
		InitializeComponent();

		// Shown before Source is set, so the overlay covers the first load.
		ShowLoadingOverlay();
		webView.Source = "https://www.healthinsurer.example/mistni-a-casova-dostupnost";
    }   

    void webView_Navigated(System.Object sender, Microsoft.Maui.Controls.WebNavigatedEventArgs e)
    {
		HideLoadingOverlay();
    }
}
