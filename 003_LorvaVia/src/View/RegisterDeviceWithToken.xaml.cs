/*
 * Registers the device with a pairing code that is either typed into numCodeTE or scanned from a
 * QR code, stores the token the web service returns, then opens the login method selection page.
 * The scan path and the pair button both end in RegisterDevice, which checks connectivity and the
 * code before calling the service. OnModalClosed fires when the page disappears and no modal pages
 * remain.
 */
namespace LorvaVia.View;

public partial class RegisterDeviceWithToken : ContentPage
{
    public event Action? OnModalClosed;
    public RegisterDeviceWithToken()
	{
		InitializeComponent();
	}


    private async void scanBtn_Clicked(object sender, EventArgs e)
    {
        if (BindingContext is not ViewModels.RegisterDeviceViewModel vm) return;

        var status = await vm.CameraPermissionCheck();

        // Without camera permission, no scanner opens and the flow is handed to vm.InAppSettings
        // instead.
        if (status == true)
        {
            var scanPage = new QRScannerPage();

            this.Dispatcher.Dispatch(() =>
            {
                // The scanner's result object is turned into a string and goes straight to
                // registration, so a successful scan pairs without a button press.
                scanPage.CallbackEvent += async (d, obj) =>
                {
                    await OnScanComplete(obj.ToString());
                };
            });

            await this.Navigation.PushModalAsync(scanPage);
            return;
        }
        else
        {
            await vm.InAppSettings();
            return;
        }
    }

    private async Task OnScanComplete(string scannedCode)
    {
        // Setting the entry text first lets pairCodeCheck validate a scanned code exactly like a
        // typed one.
        numCodeTE.Text = scannedCode;
         await RegisterDevice();
    }

    private async void pairBtn_Clicked(object sender, EventArgs e)
    {
        await RegisterDevice();
    }

    private async Task RegisterDevice()
    {
        LorvaVia.Platforms.Android.Extension.KeyboardExtension.HideKeyboard();

        // Only full Internet access counts; any other NetworkAccess value shows the no-connection
        // alert.
        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
        {
            if (pairCodeCheck())
            {
                var pairCode = numCodeTE.Text;
                var devicename = DeviceInfo.Current.Name;

                var ws = new WebService.WebService();
                var deviceUID = await App.GetDeviceUIDAsync();
                var result = await ws.WsRegisterDeviceWithCode(pairCode, devicename, deviceUID);

                // A non-Ok result code shows no alert; PairFailed appears only for Ok with empty
                // data.
                if (result.resultCode == Model.Responses.ErrorCode.Ok)
                {
                    if (!string.IsNullOrEmpty(result.data))
                    {
                        try
                        {
                            await SecureStorage.Default.SetAsync("devicePairToken", result.data);
                        }
                        catch (Exception)
                        {
                            // If SecureStorage throws, the token is kept in Preferences under the
                            // same key.
                            Preferences.Set("devicePairToken", result.data);
                        }
                        await this.DisplayAlert(Properties.Resources.Success, Properties.Resources.SuccessfullyPaired, Properties.Resources.OK);
                        await this.Navigation.PushModalAsync(new LoginMethodSelectionPage());
                    }
                    else
                    {
                        await this.DisplayAlert(Properties.Resources.Error, Properties.Resources.PairFailed, Properties.Resources.OK);
                    }
                }
            }
        }
        else
        {
            await this.DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorNoConnection, Properties.Resources.OK);
        }
    }

    private bool pairCodeCheck()
    {
        // Null or empty text blocks registration, while whitespace-only text passes.
        if (string.IsNullOrEmpty(numCodeTE.Text))
        {
            numCodeTE.HasError = true;
            return false;
        }
        else
        {
            if (numCodeTE.HasError == true)
            {
                numCodeTE.HasError = false;
            }
        }
        return true;
    }

    private void numCodeTE_Unfocused(object sender, FocusEventArgs e)
    {
        // Validating on focus loss shows the error before the user presses pair.
        pairCodeCheck();
    }
    private async void backBtn_Pressed(object sender, EventArgs e)
    {
        try
        {
            if (Navigation.ModalStack.Count > 0)
            {
               // Any exception is reported to AppCenter Crashes so it does not escape the async
               // void handler.
               await Navigation.PopModalAsync();
            }
        }
        catch (Exception ex) { Microsoft.AppCenter.Crashes.Crashes.TrackError(ex); }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // The app's main modal stack is checked, so the event fires only after the last modal page
        // has gone.
        if (Application.Current.MainPage.Navigation.ModalStack.Count == 0)
        {
            OnModalClosed?.Invoke();
        }
    }
}
