/*
 * Base view model that notifies bindings of property changes and gathers shared security helpers.
 * BiometryMethodInit builds the list of authorization methods, and LoginMethodChoose opens the
 * modal setup page for whichever one is picked. ValidAuthToken reads a stored pairing token and
 * checks it by logging in through the web service. CameraPermissionCheck and InAppSettings cover
 * the camera permission and the prompt that sends the user to the app's settings.
 */
using CommunityToolkit.Mvvm.Input;
using Plugin.Fingerprint;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.Properties;
using static LorvaVia.Properties.Const;
using LorvaVia.View.Security;
using LorvaVia.WebService;

namespace LorvaVia.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts enabled, so filtering is on until a view model turns it off.
        /// </summary>
        private bool _isFilterEnable = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsFilterEnable
        {
            get
            { return _isFilterEnable; }
            set
            {
                _isFilterEnable = value;
                // Passes the name explicitly, so bound views refresh IsFilterEnable.
                OnPropertyChanged(nameof(IsFilterEnable));
            }
        }

        // zobrazenie ulozenia autorizacnej metody
        public async Task LoginMethodSetDialog()
        {
            await Application.Current.MainPage.DisplayAlert(Resources.Success, Resources.LoginMethodSet, Resources.OK);
        }

        /// <summary>
        /// Opens the setup page for the chosen method as a modal; a method outside these four cases
        /// opens nothing.
        /// </summary>
        public async Task LoginMethodChoose(SecurityModel item)
        {
            switch (item.Method)
            {
                case Const.AuthorizationMethod.Pin:
                    await Application.Current.MainPage.Navigation.PushModalAsync(new PinPage());
                    break;

                case Const.AuthorizationMethod.Face:
                    await Application.Current.MainPage.Navigation.PushModalAsync(new FacePage());
                    break;

                case Const.AuthorizationMethod.Gesture:
                    await Application.Current.MainPage.Navigation.PushModalAsync(new GesturePage());
                    break;

                case Const.AuthorizationMethod.Fingerprint:
                    await Application.Current.MainPage.Navigation.PushModalAsync(new FingerprintPage());
                    break;
            }
        }

        /// <summary>
        /// Pin and Gesture are always offered as available. The third entry is Fingerprint, or Face
        /// when the device reports face authentication.
        /// </summary>
        public async Task<List<SecurityModel>> BiometryMethodInit()
        {
            var Availability = await CrossFingerprint.Current.GetAvailabilityAsync(false);

            // Only NoApi, NoImplementation and NoSensor mark biometry unavailable; any other
            // status, such as Denied, still counts as available.
            bool Available = Availability != Plugin.Fingerprint.Abstractions.FingerprintAvailability.NoApi &&
                Availability != Plugin.Fingerprint.Abstractions.FingerprintAvailability.NoImplementation &&
                Availability != Plugin.Fingerprint.Abstractions.FingerprintAvailability.NoSensor;

            // aj pre iphone
            var type = await CrossFingerprint.Current.GetAuthenticationTypeAsync();

            string securityType = Resources.Fingerprint;
            Const.AuthorizationMethod method = Const.AuthorizationMethod.Fingerprint;
       
            if (type == Plugin.Fingerprint.Abstractions.AuthenticationType.Face)
            {
                securityType = Resources.Face;
                method = Const.AuthorizationMethod.Face;
            }

            return new List<SecurityModel>() {
                new SecurityModel(Resources.Pin, Const.AuthorizationMethod.Pin, true),
                new SecurityModel(Resources.Gesture, Const.AuthorizationMethod.Gesture, true),
                new SecurityModel(securityType, method, Available),
            };
        }

        public async Task<bool> ValidAuthToken()
        {
            try
            {
                WebService.WebService ws = new WebService.WebService();

                string authToken = string.Empty;
                try
                {
                    // Secure storage is read first; a null result falls back to the value kept in
                    // Preferences.
                    string securePrefsAuthToken = await SecureStorage.Default.GetAsync("devicePairToken");
                    authToken = securePrefsAuthToken ?? Preferences.Get("devicePairToken", null);
                }
                catch (Exception)
                {
                    // If secure storage throws, the Preferences copy is used instead.
                    authToken = Preferences.Get("devicePairToken", null);
                }

                // With no stored token, the method returns false without calling the web service.
                if (!string.IsNullOrEmpty(authToken))
                {
                    string deviceUID = await App.GetDeviceUIDAsync();

                    LoginModel login = await ws.WsLoginWithPairToken(deviceUID, authToken);
                    // The token counts as valid only when the login returns Ok together with a
                    // non-blank access token.
                    if (login.resultCode == ErrorCode.Ok && !string.IsNullOrWhiteSpace(login.accessToken) && !String.IsNullOrEmpty(login.accessToken))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any failure, including a network error during login, is logged and shown to the
                // user, and the method reports the token as invalid.
                System.Console.WriteLine(ex.Message);
                await Application.Current.MainPage.DisplayAlert(Resources.Error, Resources.ErrorValidAuthToken + " - " + ex.Message, Resources.OK);
                return false;
            }
        }

        // kontrola a ziadost o opravnenie na kameru
        public async Task<bool> CameraPermissionCheck()
        {
            PermissionStatus permission;
            try
            {
                permission = await Permissions.CheckStatusAsync<Permissions.Camera>();
            }
            catch (NotImplementedException)
            {
                // A platform without run-time permissions (the portable build): the camera is not guarded.
                return true;
            }
            // The user is asked only when permission is not already granted, and the request's
            // answer replaces the checked status.
            if (permission != PermissionStatus.Granted)
            {
                permission = await Permissions.RequestAsync<Permissions.Camera>();
            }

            // Denied, restricted or unknown statuses all return false.
            if (permission == PermissionStatus.Granted)
            {
                return true;
            }

            return false;
        }

        // pre android a ios
        public async Task InAppSettings()
        {
            bool answer = await Application.Current.MainPage.DisplayAlert(Resources.PermDenied, Resources.PermDenInSettings, Resources.AppSettings, Resources.Cancel);
            // The answer is true when the user taps the app settings button; Cancel does nothing.
            if (answer)
            {
                AppInfo.ShowSettingsUI();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));            
        }
    }
}
