/*
 * Shows a web page in a web view, with a loading overlay that appears at construction and is
 * hidden once the view raises Navigated.
 */
using Microsoft.Maui.Graphics;
using LorvaVia.CustomRenderers;
using LorvaVia.View.Base;

namespace LorvaVia.View
{
    public partial class MagazinPage : LoadingPage
    {
        public MagazinPage()
        {
            InitializeComponent();

            ShowLoadingOverlay();
            webView.Source = "https://www.insurer.example/zpravodaj";
        }
        private void webView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            HideLoadingOverlay();
        }
    }
}
