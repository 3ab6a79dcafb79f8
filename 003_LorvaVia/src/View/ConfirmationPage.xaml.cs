/*
 * Shows a modal page that asks for a user name and password, checks them with the web service
 * login, and on success raises AuthorizationSucceeded and pops the top modal page. The confirm
 * handler drives the flow: it shows the loading overlay, checks the input, calls ValidateLogin,
 * may store the credentials, and then hides the overlay, including when an exception occurs.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using LorvaVia.Model.Responses;
using LorvaVia.Properties;
using LorvaVia.Utils;
using LorvaVia.View.Base;
using LorvaVia.WebService;

namespace LorvaVia.View;

public partial class ConfirmationPage : LoadingPage
{
    /// <summary>
    /// Raised only after the web service accepts the credentials, just before the modal is popped,
    /// so subscribers run while this page is still shown.
    /// </summary>
    public event EventHandler AuthorizationSucceeded;

    public ConfirmationPage()
    {
        InitializeComponent();
        lblConfirmationInfo.Text = Properties.Resources.ConfirmationInfo;
        txtUserName.LabelText = Properties.Resources.UserName;
        txtPass.LabelText = Properties.Resources.Password;
        btnCancel.Text = Properties.Resources.Cancel;
        btnConfirm.Text = Properties.Resources.Confirm;
    }

    /// <summary>
    /// Cancel pops the modal without raising AuthorizationSucceeded, so listeners get no signal.
    /// </summary>
    private async void btnCancel_Pressed(object sender, EventArgs e)
    {
        await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PopModalAsync();
    }

    private async void btnConfirm_Pressed(object sender, EventArgs e)
    {
        try
        {
            // Show loading overlay
            ShowLoadingOverlay();

            // Validate non-empty user name and password
            if (!string.IsNullOrEmpty(txtUserName.Text) && !string.IsNullOrEmpty(txtPass.Text))
            {
                // Wait for validation
                if (await ValidateLogin(txtUserName.Text, txtPass.Text))
                {
                    // Change other login credentials if it is saved already
                    if (AppSettings.GetValueForKey("authLoginSaved"))
                    {
                        // Update App settings
                        AppSettings.SetForKey("authLoginSaved", true);
                        // The stored name and password are overwritten only when credentials were
                        // saved before; the name goes to app settings, the password to secure
                        // storage.
                        AppSettings.SetForKey("authLogName", txtUserName.Text);
                        await SecureStorage.Default.SetAsync("authLogPass", txtPass.Text);
                    }

                    // Invoke authorization event
                    AuthorizationSucceeded.Invoke(this, EventArgs.Empty);

                    // Go back to the last page
                    await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PopModalAsync();
                }
            }
            else
            {
                // Display error - empty credentials
                await DisplayAlert(Properties.Resources.Error, Properties.Resources.InsertCrendials, Properties.Resources.OK);
            }


            // Hide loading overlay
            HideLoadingOverlay();
        }
        catch (Exception ex)
        {
            // Any exception from the web call or from storage ends up here, so the overlay is
            // hidden before the alert.
            HideLoadingOverlay();

            // Display error - loading failed
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
        }
    }

    private async Task<bool> ValidateLogin(string userName, string password)
    {
        WebService.WebService ws = new();

        string deviceUID = await App.GetDeviceUIDAsync();
        string encodedPassword = Crypto.MD5PassEncode(password);

        LoginModel login = await ws.WsLogin(userName, encodedPassword, deviceUID);

        // A login is valid only when the result code is Ok and a non-blank access token is
        // returned; on false the page stays open, and the caller only hides the overlay.
        if (login.resultCode == ErrorCode.Ok && !string.IsNullOrEmpty(login.accessToken) && !string.IsNullOrWhiteSpace(login.accessToken))
            return true;

        return false;
    }
}
