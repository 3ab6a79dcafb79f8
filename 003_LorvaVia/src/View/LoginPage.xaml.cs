/*
 * Runs the login screen. If app settings flag a saved sign-in method, InitPage reads that method
 * into authMethod and starts the matching check: PIN entry, a face or fingerprint prompt, or a
 * gesture popup. A successful check ends in Login, which sends the device UID and stored pair
 * token to the web service. On an OK result with a non-blank access token, Login stores the user
 * and tokens on App, reloads user data, refreshes the flyout menu and pops this page. The login
 * button reruns the chosen check, offers method selection when none is saved, and opens device
 * registration when the view model reports no valid auth token.
 */
using CommunityToolkit.Maui.Views;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Editors;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using LorvaVia.Model.Responses;
using LorvaVia.Platforms.Android.Extension;
using LorvaVia.Utils;
using LorvaVia.View.Base;

namespace LorvaVia.View;

public partial class LoginPage : LoadingPage
{
    // login
    private Properties.Const.AuthorizationMethod authMethod;

    /// <summary>
    /// The controls must exist and the loading overlay must be set up before InitPage runs, because
    /// the checks it starts touch txtPin and show the overlay.
    /// </summary>
    public LoginPage()
    {
        InitializeComponent();

        InitializeLoadingPage();

        InitPage();
    }

    public override void DefaultValues()
    { }

    public override void Localize()
    { }

    /// <summary>
    /// Does nothing unless authLoginSaved is set. The stored authMethod string must name an enum
    /// member, since Enum.Parse throws on any other text. The face and fingerprint checks are async
    /// void and are not awaited, so InitPage returns before their prompts finish.
    /// </summary>
    public void InitPage()
    {

        if (AppSettings.GetValueForKey("authLoginSaved"))
        {
            authMethod = (Properties.Const.AuthorizationMethod)Enum.Parse(typeof(Properties.Const.AuthorizationMethod), 
                                                                          AppSettings.GetStringForKey("authMethod"));
            switch (authMethod)
            {
                case Properties.Const.AuthorizationMethod.Pin:
                    DisplayPinLogin();
                    break;
                case Properties.Const.AuthorizationMethod.Face:
                    FaceValidationAsync();
                    break;
                case Properties.Const.AuthorizationMethod.Fingerprint:
                    FingerprintValidationAsync();
                    break;
                case Properties.Const.AuthorizationMethod.Gesture:
                    DisplayGesturePatternLogin();
                    break;
                default:                    
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the soft keyboard before the default back handling runs.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        KeyboardExtension.HideKeyboard();
        return base.OnBackButtonPressed();
    }

    /// <summary>
    /// Returns null without calling the service when the binding context is not a LoginViewModel.
    /// Otherwise it returns the service result whether or not login succeeded, and it navigates
    /// only on success.
    /// </summary>
    private async Task<LoginModel> Login() 
    {

        if (BindingContext is not ViewModels.LoginViewModel model)
            return null;

        WebService.WebService ws = new();

        var deviceUID = await App.GetDeviceUIDAsync();
        var devicePairToken = string.Empty;
        // Reads the pair token from secure storage first. It falls back to plain preferences when
        // the secure value is missing or the secure store throws, and it is null if neither holds
        // it.
        try
        {
            devicePairToken = await SecureStorage.Default.GetAsync("devicePairToken") ?? Preferences.Get("devicePairToken", null);
        }
        catch (Exception)
        {
            devicePairToken = Preferences.Get("devicePairToken", null);
        }

        LoginModel loginModel = await ws.WsLoginWithPairToken(deviceUID, devicePairToken);

        if (loginModel.resultCode == ErrorCode.Ok && 
            !string.IsNullOrWhiteSpace(loginModel.accessToken) && 
            !string.IsNullOrEmpty(loginModel.accessToken))     
        {
            AuthToken authToken = new(loginModel.accessToken,
                                      loginModel.refreshToken,
                                      loginModel.accessExpire,
                                      loginModel.refreshExpire);

            App.Users = new(loginModel.zastupovanaOsoba, authToken);

            // The menu is refreshed only after user data has loaded. The casts assume the main
            // page is a MainPage whose Flyout is a MenuPage.
            await App.InitZakladniUdajeUzivatele();
            ((Microsoft.Maui.Controls.Application.Current.MainPage as MainPage).Flyout as MenuPage).UpdateMenuItems();
            KeyboardExtension.HideKeyboard();
            await Navigation.PopAsync();
        } 

        return loginModel;
    }

    /// <summary>
    /// The overlay shown here is hidden at the end. The face, fingerprint and gesture branches
    /// start their checks without awaiting them, so those checks show and hide their own overlay.
    /// </summary>
    private async void btnLogin_Pressed(object sender, EventArgs e)
    {
        if (BindingContext is not ViewModels.LoginViewModel model)
            return;

        ShowLoadingOverlay();
        KeyboardExtension.HideKeyboard();

        // When the view model reports no valid auth token, the registration flow opens instead of
        // any login check.
        if (await model.ValidAuthToken())
        {
            if (CheckLoginMethod())
            {
                switch (authMethod)
                {
                    case Properties.Const.AuthorizationMethod.Pin:
                        // An empty PIN gets the field-format alert and is never compared. A wrong
                        // PIN shows PinInvalid and does not call Login.
                        if (!string.IsNullOrEmpty(txtPin.Text))
                        {
                            if (await PinValidationAsync(txtPin.Text))
                            {
                                await Login();
                            }
                            else
                                await DisplayAlert(Properties.Resources.Error,
                                                   Properties.Resources.PinInvalid,
                                                   Properties.Resources.OK);
                        }
                        else
                            await DisplayAlert(Properties.Resources.Error,
                                               string.Format(Properties.Resources.InvalidFieldFormat,
                                                             Properties.Resources.Pin),
                                               Properties.Resources.OK);
                        break;
                    case Properties.Const.AuthorizationMethod.Face:
                        FaceValidationAsync();
                        break;
                    case Properties.Const.AuthorizationMethod.Gesture:
                        DisplayGesturePatternLogin();
                        break;
                    case Properties.Const.AuthorizationMethod.Fingerprint:
                        FingerprintValidationAsync();
                        break;
                    default: break;
                }
            }
            else
            {
                var selection = new LoginMethodSelectionPage();
                // The method chosen there is read when it closes, so the page and the button act on it.
                selection.Disappearing += (s, a) => { if (CheckLoginMethod()) InitPage(); };
                await Navigation.PushModalAsync(selection);
            }
        }
        else
        {
            await RegisterNewDevice();
        }        

        HideLoadingOverlay();
    }

    /// <summary>
    /// Reads the same authLoginSaved flag as InitPage, so both agree on whether a method has been
    /// chosen.
    /// </summary>
    private bool CheckLoginMethod()
    {
        if (AppSettings.GetValueForKey("authLoginSaved"))
            return true;
        return false;
    }

    /// <summary>
    /// Loads the saved PIN the same way Login loads the pair token. If neither store has one,
    /// savedPin is null and Equals returns false, so no PIN matches. The comparison is exact:
    /// "1234" matches only "1234", not " 1234".
    /// </summary>
    private async Task<bool> PinValidationAsync(string pin)
    {
        var savedPin = string.Empty;
        try
        {
            savedPin = await SecureStorage.Default.GetAsync("pin") ?? Preferences.Get("pin", null);
        }
        catch (Exception)
        {
            savedPin = Preferences.Get("pin", null);
        }
    
        return pin.Equals(savedPin);
    }

    /// <summary>
    /// Hides the PIN box and checks availability before prompting. Success calls Login, and
    /// NotAvailable or any other failure shows an alert. A user cancel closes with no alert. The
    /// overlay is shown only once the sensor is available.
    /// </summary>
    private async void FingerprintValidationAsync()
    {
        txtPin.IsVisible = false;        
        if (await CrossFingerprint.Current.IsAvailableAsync(false))
        {
            ShowLoadingOverlay();
            var request = new AuthenticationRequestConfiguration(Properties.Resources.Fingerprint, 
                                                                 Properties.Resources.FingerprintRequest);
            var result = await CrossFingerprint.Current.AuthenticateAsync(request);
            if (result.Authenticated)
            {
                await Login();
            }
            else if (result.Status == FingerprintAuthenticationResultStatus.NotAvailable)
            {
                await DisplayAlert(Properties.Resources.Error,
                                   Properties.Resources.FingerprintNotAvailable,
                                   Properties.Resources.OK);
            }
            else if (result.Status != FingerprintAuthenticationResultStatus.Canceled)
            {
                await DisplayAlert(Properties.Resources.Error,
                                   Properties.Resources.FingerprintAuthFailed,
                                   Properties.Resources.OK);
            }
            HideLoadingOverlay();
        }
        else
        {
            await DisplayAlert(Properties.Resources.Error,
                               Properties.Resources.FingerprintNotAvailable,
                               Properties.Resources.OK);
        }
    }

    /// <summary>
    /// Uses the same plugin prompt as FingerprintValidationAsync, but runs the availability check
    /// and the prompt through the dispatcher. Unlike the fingerprint path, a cancel here also shows
    /// the FaceAuthFailed alert, and Unknown or Failed statuses report FaceNotAvailable.
    /// </summary>
    private async void FaceValidationAsync()
    {
        txtPin.IsVisible = false;
        var available = await Dispatcher.DispatchAsync(() =>
        {
            return CrossFingerprint.Current.IsAvailableAsync(false);
        });

        if (available)
        {
            ShowLoadingOverlay();
            var request = new AuthenticationRequestConfiguration(Properties.Resources.Face,
                                                                 Properties.Resources.FaceRequest);
            var result = await Dispatcher.DispatchAsync(() =>
            {
                return CrossFingerprint.Current.AuthenticateAsync(request);
            });
            
            switch (result.Status)
            {
                case FingerprintAuthenticationResultStatus.Succeeded:
                    await Login();
                    break;
                case FingerprintAuthenticationResultStatus.Unknown:
                case FingerprintAuthenticationResultStatus.Failed:
                case FingerprintAuthenticationResultStatus.UnknownError:
                case FingerprintAuthenticationResultStatus.NotAvailable:
                    await DisplayAlert(Properties.Resources.Error,
                                        Properties.Resources.FaceNotAvailable,
                                        Properties.Resources.OK);
                    break;
                case FingerprintAuthenticationResultStatus.FallbackRequested:
                case FingerprintAuthenticationResultStatus.Canceled:
                case FingerprintAuthenticationResultStatus.TooManyAttempts:
                case FingerprintAuthenticationResultStatus.Denied:
                    await DisplayAlert(Properties.Resources.Error,
                                       Properties.Resources.FaceAuthFailed,
                                       Properties.Resources.OK);
                    break;
                default:
                    break;
            }
            HideLoadingOverlay();
        }
        else
        {
            await DisplayAlert(Properties.Resources.Error,
                               Properties.Resources.FaceNotAvailable,
                               Properties.Resources.OK);
        }
    }

    public async void btnReqisterUser_Pressed(object sender, EventArgs e)
    {
        KeyboardExtension.HideKeyboard();
        await RegisterNewDevice();
    }

    /// <summary>
    /// Pushes the registration page modally through the app's main page. When that page raises
    /// OnModalClosed, PopToRoot returns this page's stack to its root.
    /// </summary>
    private async Task RegisterNewDevice()
    {
        RegisterDeviceWithToken page = new();
        page.OnModalClosed += PopToRoot;
        await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(page);
    }

    /// <summary>
    /// Marshals the changes to the UI thread. Clearing Text removes any earlier entry, and setting
    /// authMethod makes the login button take the PIN path.
    /// </summary>
    private void DisplayPinLogin()
    {
        Dispatcher.Dispatch(() =>
        {
            txtPin.IsVisible = true;
            txtPin.Text = string.Empty;
            authMethod = Properties.Const.AuthorizationMethod.Pin;
        });
    }

    /// <summary>
    /// Handles the gesture popup's AuthorizationSucceeded event. The pattern is checked inside the
    /// popup, so only the service login is left to do here.
    /// </summary>
    private async void GesturePatternLogin(object sender, EventArgs e)
    {
        ShowLoadingOverlay();
        await Login();
        HideLoadingOverlay();
    }

    /// <summary>
    /// Each call builds a new popup with its own subscription, so every press opens a separate
    /// popup.
    /// </summary>
    private void DisplayGesturePatternLogin()
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            txtPin.IsVisible = false;
            var popup = new GesturePopupPage();
            popup.AuthorizationSucceeded += GesturePatternLogin;
            await Microsoft.Maui.Controls.Application
                                   .Current.MainPage.ShowPopupAsync(popup);
        });
    }

    /// <summary>
    /// Runs when the registration modal closes: it hides the keyboard, then returns to the
    /// navigation root.
    /// </summary>
    private async void PopToRoot() 
    {
        KeyboardExtension.HideKeyboard();
        await Navigation.PopToRootAsync();
    }
}
