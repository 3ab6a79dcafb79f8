/*
 * A WebView subclass with three bindable properties and one replaceable callback. Uri and ImgPath
 * hold strings and OnInputTagClick holds an Action, all defaulting to null, and this class only
 * stores them. The callback lives in a plain field instead: RegisterAction sets it, InvokeAction
 * runs it when set, and Cleanup clears it, so InvokeAction after Cleanup does nothing until
 * RegisterAction is called again.
 */
using Microsoft.Maui.Controls;

namespace LorvaVia.CustomRenderers
{
    public class RefundWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(propertyName: "Uri", returnType: typeof(string), declaringType: typeof(RefundWebView), defaultValue: null);
        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        /// <summary>
        /// Only one callback is held, so a second RegisterAction replaces the first rather than
        /// adding to it.
        /// </summary>
        private System.Action action;

        public void RegisterAction(System.Action callback)
        {
            this.action = callback;
        }

        public void Cleanup()
        {
            action = null;
        }

        public void InvokeAction()
        {
            if (action == null)
            {
                return;
            }

            action();
        }

        public static readonly BindableProperty OnInputTagClickProperty = BindableProperty.Create(propertyName: "OnInputTagClick", returnType: typeof(System.Action), declaringType: typeof(RefundWebView), defaultValue: null);
        public System.Action OnInputTagClick
        {
            get { return (System.Action)GetValue(OnInputTagClickProperty); }
            set { SetValue(OnInputTagClickProperty, value); }
        }

        public static readonly BindableProperty ImgPathProperty = BindableProperty.Create(propertyName: "ImgPath", returnType: typeof(string), declaringType: typeof(RefundWebView), defaultValue: null);
        public string ImgPath
        {
            get { return (string)GetValue(ImgPathProperty); }
            set { SetValue(ImgPathProperty, value); }
        }
    }
}
