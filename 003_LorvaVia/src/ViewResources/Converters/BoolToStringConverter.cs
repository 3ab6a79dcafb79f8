/*
 * Shows a boolean as the localized Yes or No text, and maps text back to a boolean.
 */
using System.Globalization;
using LorvaVia.Properties;

namespace LorvaVia.ViewResources.Converters
{
    class BoolToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool. Any other type makes the cast throw.
            return (bool)value ? Resources.Yes : Resources.No;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True only for an exact match with the Yes text. No, or any other string, gives
            // false.
            return (string)value == Resources.Yes;
        }
    }
}
