/*
 * Lets the user register this device against their account; the constructor flag only switches
 * which info text Localize shows. The register button validates both text fields, checks for
 * internet access, then sends the user name, device name and a device UID to the web service
 * authorization call. On an Ok result it saves the user name, turns off the gesture, fingerprint,
 * PIN and face settings, and returns to the login page, optionally also opening the portal URL.
 * Going back reinitializes the LoginPage passed in before popping this page from the modal stack.
 */
using System;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using LorvaVia.Utils;
using LorvaVia.View.Base;
using LorvaVia.WebService;


namespace LorvaVia.View;

public partial class RegistrationPage : LoadingPage
{
    private LoginPage LoginPage;
    private bool forgetPass;

    public RegistrationPage(LoginPage loginPage, string userName, bool forgetPass)
    {
        this.forgetPass = forgetPass;
        InitializeComponent();
        InitializeLoadingPage();
        this.LoginPage = loginPage;
        // A null user name becomes empty, so the field starts blank and fails validation until it
        // is filled.
        txtUserName.Text = userName ?? "";
    }

    public override void Localize()
    {
        if (forgetPass)
        {
            lblRegInfo.Text = Properties.Resources.ForgetPasswordInfo;
        }
        else
        {
            lblRegInfo.Text = $"{Properties.Resources.RegistrationInfo}:\n{App.InMemory.GetPortalUrl()}";
        }
        btnRegister.Text = Properties.Resources.Registration;
        btnBack.Text = Properties.Resources.Back;
    }

    private async void btnRegister_Pressed(object sender, EventArgs e)
    {
        ShowLoadingOverlay();
        // Only an empty validation text lets registration go ahead; otherwise it is shown.
        string validation = ValidateInputs(txtUserName.Text, txtDeviceName.Text);
        if (string.IsNullOrEmpty(validation))
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                var webService = new WebService.WebService();

                string deviceUID = await App.GetDeviceUIDAsync();

                Model.Responses.ResponseVysledek authorizationResult = await webService.WsAuthorization(txtUserName.Text, txtDeviceName.Text, deviceUID);
                if (authorizationResult.resultCode == Model.Responses.ErrorCode.Ok)
                {
                    // Only an Ok result saves the user name and resets all four unlock-method
                    // flags to false.
                    AppSettings.SetForKey("logName", txtUserName.Text);
                    AppSettings.SetForKey("setGesture", false);
                    AppSettings.SetForKey("setFingerprint", false);
                    AppSettings.SetForKey("setPin", false);
                    AppSettings.SetForKey("setFace", false);

                    // DisplayAlert returns true for the first button (back to login) and false for
                    // the second (portal); both choices leave this page.
                    if (await DisplayAlert(Properties.Resources.Result, Properties.Resources.AuthorizationSuccess, Properties.Resources.BackToLogin, Properties.Resources.RedirectToPortal))
                    {
                        btnBack_Pressed(null, null);
                    }
                    else
                    {
                        btnBack_Pressed(null, null);
                        // btnBack_Pressed is async void and not awaited, so the portal is opened
                        // without waiting for the modal pop to finish.
                        await Launcher.OpenAsync(new Uri(App.InMemory.GetPortalUrl()));
                    }
                }
            }
            else
            {
                await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorNoConnection, Properties.Resources.OK);
            }
        }
        else
        {
            await DisplayAlert(Properties.Resources.Error, validation, Properties.Resources.OK);
        }
        HideLoadingOverlay();
    }

    private async void btnBack_Pressed(object sender, EventArgs e)
    {
        // The login page is reinitialized before this page is removed.
        LoginPage.InitPage();
        // The pop happens only when something is on the modal stack; otherwise only InitPage runs.
        if (App.Current.MainPage.Navigation.ModalStack.Count > 0)
            await App.Current.MainPage.Navigation.PopModalAsync();
    }

    private string ValidateInputs(string userName, string deviceName)
    {
        // Messages pile up one per line: with both fields empty the result is both prompts, each
        // ending in a newline. Whitespace-only input counts as filled.
        string errText = string.Empty;
        if (string.IsNullOrEmpty(userName))
        {
            errText += $"{Properties.Resources.InsertUserName}\n";
        }
        if (string.IsNullOrEmpty(deviceName))
        {
            errText += $"{Properties.Resources.InsertDeviceName}\n";
        }

        return errText;
    }
}
