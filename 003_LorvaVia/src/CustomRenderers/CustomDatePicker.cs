/*
 * A DatePicker with two bindable border settings, BorderColor (gray until set) and BorderRadius
 * (10 until set), and a Date that puts a plain DateTime in front of the base picker's nullable
 * date.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// Date picker with a rounded border (Android renderer). Date is never empty: an unset date
    /// reads as today.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomDatePicker), Colors.Gray);
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(CustomDatePicker), 10);
        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        /// <summary>
        /// Hides the base Date. A null base date reads as DateTime.Today, so a picker with no date
        /// set reports today's date. Setting always stores a real date.
        /// </summary>
        public new DateTime Date
        {
            get { return base.Date ?? DateTime.Today; }
            set { base.Date = value; }
        }
    }
}
