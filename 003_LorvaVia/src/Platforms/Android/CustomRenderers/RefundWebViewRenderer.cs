/*
 * Hosts a RefundWebView page in an Android WebView and bridges its file inputs to native code.
 * WvClient cancels pages with SSL errors, keeps all navigation inside the view and calls the
 * element's InvokeAction when a page finishes. MyWebClient grants camera access by host. When a
 * page opens a file chooser, MyWebClient stores the page's callback and runs the element's
 * OnInputTagClick action. Native code then sets the element's ImgPath, and the renderer sees that
 * change, hands the file to the stored callback and clears ImgPath.
 */
using System;
using System.ComponentModel;
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Net.Http;
using Android.Views;
using Android.Webkit;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Platform;
using LorvaVia.CustomRenderers;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    class RefundWebViewRenderer : WebViewRenderer
    {
        Activity mContext;


        public RefundWebViewRenderer(Context context)
            : base(context)
        {
            // Keeps the host activity so the chrome client can run permission replies on its UI
            // thread. AdjustResize shrinks the window when the soft keyboard opens, which keeps
            // focused page fields in view.
            mContext = context.GetActivity();
            mContext.Window.SetSoftInputMode(SoftInput.AdjustResize);
        }


        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null && e.NewElement != null)
            {
                try
                {
                    var customRefundWebView = Element as RefundWebView;

                    // Both clients are set before LoadUrl, so the first page already uses them.
                    Control.SetWebViewClient(new WvClient(customRefundWebView));

                    Control.SetWebChromeClient(new MyWebClient(mContext, customRefundWebView.OnInputTagClick));

                    Control.Settings.JavaScriptEnabled = true;
                    Control.Settings.MediaPlaybackRequiresUserGesture = false;
                    Control.Settings.SetSupportMultipleWindows(false);

                    // Lets pages inside this WebView set and send cookies for other domains.
                    global::Android.Webkit.CookieManager.Instance.SetAcceptThirdPartyCookies(Control, true);

                    Control.Settings.AllowUniversalAccessFromFileURLs = false;

                    Control.LoadUrl(customRefundWebView.Uri);
                }
                catch (Exception)
                {
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Setting ImgPath back to null below raises this event again, and the null check makes
            // that second pass do nothing.
            if (e.PropertyName == "ImgPath")
            {
                var myWebClient = (Control.WebChromeClient as MyWebClient);
                var customRefundWebView = Element as RefundWebView;

                if (customRefundWebView?.ImgPath != null)
                {
                    var fileLocation = global::Android.Net.Uri.FromFile(new Java.IO.File(customRefundWebView.ImgPath));

                    myWebClient.ReturnFileData(new[] { fileLocation });
                    customRefundWebView.ImgPath = null;
                }

            }
        }
    }

    public class WvClient : WebViewClient
    {
        RefundWebView element;

        public WvClient(RefundWebView element)
        {
            this.element = element;
        }

        public override void OnReceivedSslError(global::Android.Webkit.WebView view, SslErrorHandler handler, SslError error)
        {
            // Cancel stops loading the page instead of continuing past the certificate error.
            handler.Cancel();
        }

        public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, string url)
        {
            // Returning false makes the WebView load every URL itself rather than hand it to
            // another app.
            return false;
        }

        public override void OnPageFinished(global::Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            element.InvokeAction();
        }
    }

    public class MyWebClient : WebChromeClient
    {
        Activity mContext;
        IValueCallback fileChooserCallback;
        private Action OnShowFileChooserAction;

        public MyWebClient(Activity context, Action onShowFileChooserAction)
            : base()
        {
            mContext = context;
            OnShowFileChooserAction = onShowFileChooserAction;
        }

        [TargetApi(Value = 21)]
        public override void OnPermissionRequest(PermissionRequest request)
        {
            mContext.RunOnUiThread(() =>
            {
                // Only a page of the insurer's portal gets the camera; any other origin or
                // resource is refused.
                if (request.Origin?.Host == new System.Uri(App.InMemory.GetPortalUrl()).Host
                    && request.GetResources().Contains(PermissionRequest.ResourceVideoCapture))
                    request.Grant(new[] { PermissionRequest.ResourceVideoCapture });
                else
                    request.Deny();
            });
        }

        public override bool OnShowFileChooser(global::Android.Webkit.WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
        {
            // Returning true tells the WebView that the app will answer later through
            // filePathCallback, via ReturnFileData.
            fileChooserCallback = filePathCallback;
            OnShowFileChooserAction.Invoke();

            // give control to native app
            return true;
        }

        public void ReturnFileData(global::Android.Net.Uri[] uri)
        {
            // Each chooser gets at most one delivery: the callback is cleared afterwards, so a
            // repeat call, or a call with no chooser open, does nothing.
            if (fileChooserCallback == null)
                return;
            fileChooserCallback.OnReceiveValue(uri);
            fileChooserCallback = null;
        }
    }

}
