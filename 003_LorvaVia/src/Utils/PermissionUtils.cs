/*
 * Checks a MAUI permission and, if it is not granted, requests it; on refusal it shows an alert
 * that offers to open the app's settings page.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Microsoft.Maui.Controls;
using LorvaVia.Properties;
using Application = Microsoft.Maui.Controls.Application;

namespace LorvaVia.Utils
{
    public static class PermissionUtils
    {
        /// <summary>
        /// Returns true only when the status is Granted at the first check or after the request;
        /// every other path returns false, even when the user opens settings.
        /// </summary>
        public static async Task<bool> CheckPermission<T>(string titleString, string text) where T : BasePlatformPermission, new()
        {
            var status = await Permissions.CheckStatusAsync<T>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<T>();
                if (status != PermissionStatus.Granted)
                {
                    var display = Application.Current?.MainPage?.DisplayAlert(titleString, text,
                        Resources.Setting,
                        Resources.Latter);
                    // With no current application or main page, no alert is shown and the result
                    // is false.
                    if (display == null)
                    {
                        return false;
                    }

                    var openSettings = await display;

                    if (openSettings)
                    {
                        AppInfo.ShowSettingsUI();
                    }

                    return false;
                }
            }

            return true;
        }
    }
}
