/*
 * Obtains the device location in two ways: UpdateCurrentPosition stores a fix in the shared
 * App.Location, and GetPositionFromAdress geocodes an address string and returns the first match.
 * Both rely on PermissionUtils.CheckPermission for location-when-in-use access, the first only
 * after a PermissionException.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using LorvaVia.Properties;
using LorvaVia.View;
using Application = Microsoft.Maui.Controls.Application;

namespace LorvaVia.Utils
{
    public static class LocationUtils
    {
        public static async Task UpdateCurrentPosition()
        {
            // If the feature is unsupported or any other error occurs, App.Location keeps whatever
            // was last assigned, which is null when the last-known lookup returned null before the
            // fresh request failed.
            try
            {
                // A cached last-known fix is used when one exists; only a null result leads to a
                // fresh high-accuracy request that waits up to 20 seconds.
                App.Location = await Geolocation.GetLastKnownLocationAsync();

                if (App.Location == null)
                {
                    GeolocationRequest request = new GeolocationRequest(GeolocationAccuracy.High, System.TimeSpan.FromSeconds(20));

                    var cancellation = new CancellationTokenSource();
                    App.Location = await Geolocation.GetLocationAsync(request, cancellation.Token);
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                await ((MainPage)Application.Current.MainPage).DisplayAlert(Resources.Location, Resources.LocationEnable);
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                await PermissionUtils.CheckPermission<LocationWhenInUse>(Resources.PermissionLocation, Resources.LocationPermission);
            }
            catch (System.Exception ex)
            {
                // Unable to get location
            }
        }

        public static async Task<Location> GetPositionFromAdress(string adress)
        {
            Location position = null;
            
            try
            {
                // Returns null without geocoding when access is not granted; an exception from the
                // check or from geocoding also ends in null.
                if (!await PermissionUtils.CheckPermission<LocationWhenInUse>(Resources.PermissionLocation, Resources.LocationPermission))
                {
                    return null;
                }
                var locations = (await Geocoding.GetLocationsAsync(adress)).ToList(); 
                if (locations.Any()) 
                { 
                    // Only the first matching location is returned; when there is none, position
                    // stays null.
                    position = locations.ElementAt(0); 
                }
            }
            catch 
            {
                return null;
            }

            return position;
        }
    }
}
