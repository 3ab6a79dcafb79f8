/*
 * Displays bound text, using the localized "not specified" text when the value is null.
 */
using System;
using System.Globalization;
using LorvaVia.Properties;

namespace LorvaVia.ViewResources.Converters;

class NotSpecifiedStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Non-null values must be strings, or the cast throws.
        return value == null ? Resources.NotSpecified : (string)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Going back always yields an empty string, whatever was entered.
        return String.Empty;
    }
}
