/*
 * Checks whether fingerprint authentication is available and, when it is and the view model's auth
 * token is valid, saves fingerprint as the only login method in app settings. Other outcomes show
 * an error alert before all modals are closed through the view model.
 */
using Plugin.Fingerprint.Abstractions;
using LorvaVia.Utils;
using LorvaVia.ViewModels;
using LorvaVia.Properties;
using LorvaVia.View.Base;

namespace LorvaVia.View.Security;

public partial class FingerprintPage : LoadingPage
{
    public FingerprintPage()
    {
        InitializeComponent();
        InitializeLoadingPage();
        InitFingerPrint();
    }

    public override void Localize()
    {
    }

    /// <summary>
    /// Started unawaited from the constructor, so it does nothing unless BindingContext is a
    /// SecurityViewModel when the constructor runs.
    /// </summary>
    async void InitFingerPrint()
    {
        if (BindingContext is not SecurityViewModel vm)
        {
            return;
        }

        var errorMessage = new System.Text.StringBuilder();
        var availabilityFinger = await Plugin.Fingerprint.CrossFingerprint.Current.GetAvailabilityAsync(allowAlternativeAuthentication: false);
        switch (availabilityFinger)
        {
            case FingerprintAvailability.Available:
                // A false token result leaves the page open with no alert.
                if (await vm.ValidAuthToken())
                {
                    EnableFingerprint();
                }
                break;

            case FingerprintAvailability.NoFingerprint:
                errorMessage.AppendLine(LorvaVia.Properties.Resources.FingerprintNoFingerprint);
                break;

            case FingerprintAvailability.NoPermission:
                errorMessage.AppendLine(LorvaVia.Properties.Resources.FingerprintNoPermission);
                break;

            default:
                errorMessage.AppendLine(LorvaVia.Properties.Resources.FingerprintSetError);
                break;
        }

        if (errorMessage.Length > 0)
        {
            await DisplayAlert(LorvaVia.Properties.Resources.Error, errorMessage.ToString(), LorvaVia.Properties.Resources.OK);
            await vm.PopAllModalsAsync();
        }
    }

    async void EnableFingerprint()
    {
        if (BindingContext is not SecurityViewModel vm)
        {
            return;
        }

        AppSettings.SetForKey("setFingerprint", true);
        AppSettings.SetForKey("authMethod", Const.AuthorizationMethod.Fingerprint.ToString());
        AppSettings.SetForKey("authLoginSaved", true);

        // Clearing the other three flags keeps exactly one of the four method flags true, matching
        // authMethod.
        AppSettings.SetForKey("setFace", false);
        AppSettings.SetForKey("setGesture", false);
        AppSettings.SetForKey("setPin", false);

        // Popping waits for LoginMethodSetDialog to complete, so the two steps never overlap.
        await vm.LoginMethodSetDialog();

        await vm.PopAllModalsAsync();
    }
}
