/*
 * Gives a CustomButton on Android a rounded, bordered background built from the element's
 * CornerRadius, BorderColor and BackgroundColor, and fixes its native height to HeightRequest.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using LorvaVia.CustomRenderers;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    public class CustomButtonRenderer : Microsoft.Maui.Controls.Compatibility.Platform.Android.FastRenderers.ButtonRenderer
    {
        public CustomButtonRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.Button> e)
        {
            // The base call creates Control. The styling below runs only once a native view and a
            // new element both exist, so detaching (NewElement null) leaves the view untouched.
            base.OnElementChanged(e);

            if (Control != null && e.NewElement != null)
            {
                // The renderer must be mapped only to CustomButton, or this cast throws.
                CustomButton customButton = (CustomButton)e.NewElement;

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetCornerRadius(customButton.CornerRadius);
                gradientDrawable.SetStroke(2, customButton.BorderColor.ToAndroid());
                gradientDrawable.SetColor(customButton.BackgroundColor.ToAndroid());

                // The cast drops fractions, so a HeightRequest of 44.7 becomes 44.
                Control.SetMinHeight((int)customButton.HeightRequest);
                Control.SetHeight((int)customButton.HeightRequest);

                Control.Background = gradientDrawable;
            }
        }
    }
}
