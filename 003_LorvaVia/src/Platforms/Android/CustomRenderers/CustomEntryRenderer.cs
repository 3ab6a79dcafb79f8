/*
 * Replaces the native entry background with a 2-pixel outline in BorderColor, rounded by
 * BorderRadius, and colours the placeholder with a paler version of the same colour.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using LorvaVia.CustomRenderers;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null && Element != null)
            {
                var customEntry = (CustomEntry)Element;

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetCornerRadius(customEntry.BorderRadius);
                gradientDrawable.SetStroke(2, customEntry.BorderColor.ToAndroid());

                // Assigning a new Background replaces the platform's default background, so the
                // field shows only this outline.
                Control.Background = gradientDrawable;

                // WithLuminosity(0.8f) keeps the border's hue and saturation but sets lightness to
                // 0.8, which gives a paler placeholder colour.
                Control.SetHintTextColor(customEntry.BorderColor.WithLuminosity(0.8f).ToAndroid());
            }
        }
    }
}
