using System;
using System.Globalization;
using LorvaVia.Utils;

namespace LorvaVia.Extensions
{
    public static class Extensions
    {
        private static readonly CultureInfo CzCulture = CultureInfo.GetCultureInfo("cs-CZ");

        /// <summary>
        /// Reads a boolean setting by its key; a missing key reads as false.
        /// </summary>
        public static bool IsSettingsTrue(this string key)
        {
            return AppSettings.GetValueForKey(key);
        }

        /// <summary>
        /// Czech currency text, for example 1234.5 gives "1 234,50 Kč".
        /// </summary>
        public static string ToCzCurrency(this decimal value)
        {
            return string.Format(CzCulture, "{0:N2} Kč", value);
        }

        public static string ToCzCurrency(this double value)
        {
            return ((decimal)value).ToCzCurrency();
        }

        /// <summary>
        /// A text that is not a number is returned unchanged.
        /// </summary>
        public static string ToCzCurrency(this string value)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number)
                ? number.ToCzCurrency()
                : value;
        }

        /// <summary>
        /// Date as the application request sends it, like the other request dates: "yyyy-MM-dd".
        /// </summary>
        public static string ToPrihlaskaString(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string ToPrihlaskaString(this DateTime? value)
        {
            return value?.ToPrihlaskaString();
        }
    }

    /// <summary>
    /// Sent to the activity to allow or lock landscape orientation.
    /// </summary>
    public class OrientationMessage
    {
        public OrientationMessage(bool allowLandscape)
        {
            AllowLandscape = allowLandscape;
        }

        public bool AllowLandscape { get; }
    }
}
