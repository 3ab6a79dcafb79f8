/*
 * A Picker with four bindable appearance settings that the class only stores: border colour and
 * radius, a drop-down image name and a text size. Nothing here reads them, and each getter casts
 * the stored value back to its declared type.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// Picker with a rounded border and a drop-down image, drawn by the Android renderer.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomPicker), Colors.Gray);
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(CustomPicker), 10);
        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        /// <summary>
        /// Name of the drop-down image resource.
        /// </summary>
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker), string.Empty);
        /// <summary>
        /// The default is an empty string, not null, so a reader gets a non-null name even when no
        /// image is set.
        /// </summary>
        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// The default must stay the double literal 14.0, because BindableProperty.Create throws
        /// when the default value's type differs from the declared type.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(CustomPicker), 14.0);
        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }
    }
}
