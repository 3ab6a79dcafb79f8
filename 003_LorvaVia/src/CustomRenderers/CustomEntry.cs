/*
 * An Entry with two bindable border settings, BorderColor and BorderRadius, which the class only
 * stores; unset, they read as gray and 10.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// Entry with a rounded border; the Android renderer draws it from BorderColor and BorderRadius.
    /// </summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomEntry), Colors.Gray);
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        /// <summary>
        /// Declared as int with a default of 10, the same as the BorderRadius of the other custom
        /// pickers here, so a bound value must be a whole number.
        /// </summary>
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(CustomEntry), 10);
        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }
    }
}
