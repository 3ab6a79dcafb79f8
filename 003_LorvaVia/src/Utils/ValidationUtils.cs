/*
 * Checks phone-number text and formats the last nine characters of a number into groups of three
 * for display.
 */
using System.Text.RegularExpressions;

namespace LorvaVia.Utils
{
    public static class ValidationUtils
    {
        public static bool PhoneNumber(string number)
        {
            // Accepts three to fifteen digits, hyphens or plus signs in any position.
            return !string.IsNullOrEmpty(number) && !string.IsNullOrWhiteSpace(number) && Regex.Match(number, "^[0-9\\-\\+]{3,15}$").Success;
        }
        public static string NumberForShow(string number)
        {
            string spaceSeparatedNumber = "";
            int lastCharsCount = 9;
            if (number.Length >= lastCharsCount)
            {
                spaceSeparatedNumber = number.Substring(number.Length - lastCharsCount, lastCharsCount);
            }

            if(spaceSeparatedNumber.Length >= lastCharsCount)
            {
                // Spaces are inserted from the right, at index 6 and then 3, so an earlier insert
                // never shifts a later one: "+420123456789" keeps "123456789" and becomes "123 456
                // 789", while input of fewer than nine characters gives "".
                for (int i = spaceSeparatedNumber.Length - 1; i > 0; i--)
                {
                    if (i % 3 == 0)
                        spaceSeparatedNumber = spaceSeparatedNumber.Insert(i, " ");
                }
            }
            
            return spaceSeparatedNumber;
        }
    }
}
