/*
 * Wraps MAUI Preferences as a string-keyed store, with setters for string, int and bool values,
 * getters for bool and string, a presence check and a delete.
 */
using System;

namespace LorvaVia.Utils
{
    public static class AppSettings
    {
        public static bool ContainsKey(string key)
        {
            return Microsoft.Maui.Storage.Preferences.ContainsKey(key);
        }

        /// <summary>
        /// Store exceptions are swallowed here but not in the int and bool overloads, so a failed
        /// string write leaves the old value without telling the caller.
        /// </summary>
        public static void SetForKey(string key, string value)
        {
            try
            {
                Microsoft.Maui.Storage.Preferences.Set(key, value);
            }
            catch (Exception e)
            {
                return;
            }
        }

        public static void SetForKey(string key, int value)
        {
            Microsoft.Maui.Storage.Preferences.Set(key, value);
        }

        public static void SetForKey(string key, bool value)
        {
            Microsoft.Maui.Storage.Preferences.Set(key, value);
        }

        /// <summary>
        /// A result of false means the key is missing, the stored bool is false, or the read threw;
        /// callers cannot tell these cases apart.
        /// </summary>
        public static bool GetValueForKey(string key)
        {
            if (Microsoft.Maui.Storage.Preferences.ContainsKey(key))
            {
                try
                {
                    return Microsoft.Maui.Storage.Preferences.Get(key, false);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null likewise covers both a missing key and a read that threw.
        /// </summary>
        public static string GetStringForKey(string key)
        {
            if (Microsoft.Maui.Storage.Preferences.ContainsKey(key))
            {
                try
                {
                    return Microsoft.Maui.Storage.Preferences.Get(key, null);
                }
                catch (Exception e)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public static void DeleteValueKey(string key)
        {
            // Because of the presence check, deleting a key that is absent does nothing.
            if (Microsoft.Maui.Storage.Preferences.ContainsKey(key))
            {
                Microsoft.Maui.Storage.Preferences.Remove(key);
            }
        }
    }
}
