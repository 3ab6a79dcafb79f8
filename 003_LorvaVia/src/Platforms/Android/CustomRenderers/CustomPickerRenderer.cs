/*
 * Draws a CustomPicker's native field as two stacked layers: a rounded 2-pixel outline in
 * BorderColor, and a small arrow bitmap named by the element's Image property, pinned to the right
 * edge. GetDrawable resolves that name to a resource by reflection and scales it before it is
 * layered. Text size comes from TextSize.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using LorvaVia.CustomRenderers;

namespace LorvaVia.Platforms.Android.CustomRenderers
{
    public class CustomPickerRenderer : Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat.PickerRenderer
    {
        public CustomPickerRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.Picker> e)
        {
            base.OnElementChanged(e);

            if (Control != null && Element != null)
            {
                var customPicker = (CustomPicker)Element;

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetCornerRadius(customPicker.BorderRadius);
                gradientDrawable.SetStroke(2, customPicker.BorderColor.ToAndroid());

                // arrow
                LayerDrawable layerDrawable = new LayerDrawable(new Drawable[]
                {
                    gradientDrawable,
                    GetDrawable(customPicker.Image)
                });
                // Layer 0, the outline, covers the whole bounds. Layer 1, the arrow, is inset 20
                // pixels from the right so it sits inside the border.
                layerDrawable.SetLayerInset(0, 0, 0, 0, 0);
                layerDrawable.SetLayerInset(1, 0, 0, 20, 0);


                Control.TextSize = (float)customPicker.TextSize;

                Control.Background = layerDrawable;
            }
        }

        private BitmapDrawable GetDrawable(string drawableName)
        {
            // Looks the name up as a field of the generated drawable resource class. If no field
            // matches the name, GetField returns null and the call throws.
            var drawableId = (int)typeof(_Microsoft.Android.Resource.Designer.ResourceConstant.Drawable).GetField(drawableName).GetValue(null);
            var bitmap = ((BitmapDrawable)AndroidX.Core.Content.ContextCompat.GetDrawable(Context, drawableId)).Bitmap;

            int iSizeInDip = 30;
            // The bitmap is scaled to 30 by 15 pixels (30 * 0.5 = 15) with filtering on.
            var idrawable = new BitmapDrawable(Resources, global::Android.Graphics.Bitmap.CreateScaledBitmap(bitmap, iSizeInDip, (int)(iSizeInDip * 0.5), true));

            // Right gravity keeps the bitmap at its own size against the right edge instead of
            // stretching it across the layer.
            idrawable.Gravity = global::Android.Views.GravityFlags.Right;

            return idrawable;
        }
    }
}
