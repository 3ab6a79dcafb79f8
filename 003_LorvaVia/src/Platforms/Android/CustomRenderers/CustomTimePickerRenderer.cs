/*
 * Gives a CustomTimePicker's native field a transparent background with a rounded 2-pixel outline
 * in BorderColor. It also applies TextSize and uses a lighter version of the border colour for
 * hint text.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using LorvaVia.CustomRenderers;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    public class CustomTimePickerRenderer : TimePickerRenderer
    {
        public CustomTimePickerRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.TimePicker> e)
        {
            base.OnElementChanged(e);

            // Styling runs only when the base call has produced a native view and an element is
            // attached.
            if (Control != null && Element != null)
            {
                var customTimePicker = (CustomTimePicker)Element;

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetCornerRadius(customTimePicker.BorderRadius);
                gradientDrawable.SetStroke(2, customTimePicker.BorderColor.ToAndroid());

                Control.Background = gradientDrawable;

                Control.TextSize = (float)customTimePicker.TextSize;

                // WithLuminosity(0.8f) lightens the border colour for the hint while keeping its
                // hue.
                Control.SetHintTextColor(customTimePicker.BorderColor.WithLuminosity(0.8f).ToAndroid());
            }
        }
    }
}
