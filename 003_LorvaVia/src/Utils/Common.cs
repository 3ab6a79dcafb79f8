/*
 * Label helpers for required-field markers, plus string extensions that check password and PIN
 * format with regular expressions.
 */
using System;
using System.Text.RegularExpressions;

namespace LorvaVia.Utils
{
    public static class Common
    {
        public static string MakeRequiredLabelString(string text)
        {
            return text + " *";
        }
        
        public static string MakeNonRequiredLabelString(string text)
        {
            // Removes every asterisk but keeps the space that MakeRequiredLabelString added, so
            // "Name *" becomes "Name ".
            return text?.Replace("*", "");
        }
        
        public static bool IsPasswordStrong(this string text)
        {
            if (text == null)
            {
                return false;
            }

            // Requires eight or more ASCII letters or digits, including at least one lowercase
            // letter, one uppercase letter and one digit: "Abcdefg1" passes and "Abcdefg!" fails.
            Regex regex = new Regex(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)[a-zA-Z\d]{8,}$");
            return regex.IsMatch(text);
        }
        
        public static bool IsPinOk(this string text)
        {
            if (text == null)
            {
                return false;
            }

            Regex regex = new Regex(@"^([0-9]){4,16}$");
            return regex.IsMatch(text);
        }
    }
}
