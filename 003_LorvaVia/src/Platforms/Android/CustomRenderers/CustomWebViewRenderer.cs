/*
 * Changes settings of the native WebView for any plain WebView. Pages loaded from file URLs may
 * not reach other origins, pinch zoom works without on-screen zoom buttons, and requests to open
 * new windows are not supported.
 */
using Android.Content;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        public CustomWebViewRenderer(Context context)
         : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                Control.Settings.AllowUniversalAccessFromFileURLs = false;
                Control.Settings.SetSupportZoom(true);
                // Built-in zoom turns pinch gestures on, and DisplayZoomControls set to false then
                // hides the overlay buttons.
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = false;
                Control.Settings.SetSupportMultipleWindows(false);
            }
        }
    }
}
