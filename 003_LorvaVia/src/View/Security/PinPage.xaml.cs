/*
 * Lets the user set or change a numeric PIN as the app's login method. The press handler checks
 * both entries and, when they pass, checks the auth token through the security view model. SavePin
 * then writes the PIN to secure storage, makes PIN the only stored auth method and closes all
 * modals. Bad input instead gets one error alert, and the loading overlay covers the whole press.
 */
using LorvaVia.Platforms.Android.Extension;
using LorvaVia.Properties;
using LorvaVia.Utils;
using LorvaVia.ViewModels;

namespace LorvaVia.View.Security;

public partial class PinPage
{
    public PinPage()
    {
        InitializeComponent();
        InitializeLoadingPage();
        txtNewPin.Keyboard = Microsoft.Maui.Keyboard.Numeric;
        txtRepeatPin.Keyboard = Microsoft.Maui.Keyboard.Numeric;
    }

    public override void Localize()
    {
        // The button reads Change when a PIN has already been set, otherwise Confirm.
        btnChange.Text = AppSettings.GetValueForKey("setPin") ? Properties.Resources.Change : Properties.Resources.Confirm;
    }

    private async void btnChange_Pressed(object sender, EventArgs e)
    {
        KeyboardExtension.HideKeyboard();
        if (BindingContext is not SecurityViewModel vm)
        {
            return;
        }

        ShowLoadingOverlay();
        var message = new System.Text.StringBuilder();
        // Saving needs both fields filled, the new PIN passing Common.IsPinOk and an exact match
        // with the repeat. If the token check fails, this handler shows nothing.
        if (!string.IsNullOrEmpty(txtNewPin.Text) && !string.IsNullOrEmpty(txtRepeatPin.Text) && Common.IsPinOk(txtNewPin.Text) && txtNewPin.Text.Equals(txtRepeatPin.Text))
        {
            if (await vm.ValidAuthToken())
            {
                await SavePin();
            }
        }
        else
        {
            // A failing new PIN gets the empty-field or bad-format message. Only a passing PIN
            // that differs from the repeat gets the mismatch message, so at most one message is
            // added.
            if (!Common.IsPinOk(txtNewPin.Text))
            {
                message.AppendLine(string.IsNullOrEmpty(txtNewPin.Text) ? string.Format(Properties.Resources.InvalidFieldFormat, Properties.Resources.PinNew) : string.Format(Properties.Resources.InvalidPinFormat, Properties.Resources.PinNew));
            }
            else
            {
                if (txtNewPin.Text != null && !txtNewPin.Text.Equals(txtRepeatPin.Text))
                {
                    message.AppendLine(Properties.Resources.PinNeedSame);
                }
            }

            if (message.Length > 0)
            {
                await DisplayAlert(Properties.Resources.Error, message.ToString(), Properties.Resources.OK);
            }
        }

        HideLoadingOverlay();
    }

    private async Task SavePin()
    {
        if (BindingContext is not SecurityViewModel vm)
        {
            return;
        }

        // The flag is set before the write, so it is already true when the write succeeds; the
        // catch turns it back off.
        AppSettings.SetForKey("setPin", true);
        try
        {
            await SecureStorage.Default.SetAsync("pin", txtNewPin.Text);
        }
        catch
        {
            // The PIN is kept only in secure storage: where that fails, no PIN is set.
            AppSettings.SetForKey("setPin", false);
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorGeneric, Properties.Resources.OK);
            return;
        }

        // PIN becomes the only method because the face, fingerprint and gesture flags are cleared.
        AppSettings.SetForKey("authMethod", Properties.Const.AuthorizationMethod.Pin.ToString());
        AppSettings.SetForKey("authLoginSaved", true);
        AppSettings.SetForKey("setFace", false);
        AppSettings.SetForKey("setFingerprint", false);
        AppSettings.SetForKey("setGesture", false);
        await vm.LoginMethodSetDialog();
        await vm.PopAllModalsAsync();
    }

    private async void btnBack_Pressed(object sender, EventArgs e)
    {
        KeyboardExtension.HideKeyboard();
        // Back closes this modal without saving anything.
        await Application.Current.MainPage.Navigation.PopModalAsync();
    }
}
