using Microsoft.Maui.Controls;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// Web view whose Android renderer enables the DOM storage and zoom the insurer's pages need.
    /// </summary>
    public class CustomWebView : WebView
    {
    }
}
