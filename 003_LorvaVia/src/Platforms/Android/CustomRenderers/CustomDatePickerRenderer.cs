/*
 * Styles the native date field behind a CustomDatePicker on Android. It sets a Czech text locale,
 * a rounded outline in BorderColor, the text size from TextSize, and a lighter shade of the border
 * colour for hint text.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using LorvaVia.CustomRenderers;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    public class CustomDatePickerRenderer : DatePickerRenderer
    {
        public CustomDatePickerRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.DatePicker> e)
        {
            base.OnElementChanged(e);

            if (Control != null && Element != null)
            {
                var customDatePicker = (CustomDatePicker)Element;

                // "cs" with "CZ" is Czech as used in the Czech Republic, and the native text view
                // uses this locale for its text.
                Control.TextLocale = new Java.Util.Locale("cs", "CZ");

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetCornerRadius(customDatePicker.BorderRadius);
                // The stroke is 2 pixels wide. No fill colour is set, so the inside of the
                // drawable stays transparent.
                gradientDrawable.SetStroke(2, customDatePicker.BorderColor.ToAndroid());

                Control.Background = gradientDrawable;

                Control.TextSize = (float)customDatePicker.TextSize;

                Control.SetHintTextColor(customDatePicker.BorderColor.WithLuminosity(0.8f).ToAndroid());
            }
        }
    }
}
