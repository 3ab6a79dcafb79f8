/*
 * Checks whether biometric authentication is available and, when it is and the view model's auth
 * token is valid, saves face as the only login method in app settings. Other outcomes show an
 * error alert, and both paths then close all modals through the view model.
 */
using Plugin.Fingerprint.Abstractions;
using LorvaVia.Utils;
using LorvaVia.ViewModels;
using LorvaVia.Properties;
using LorvaVia.View.Base;

namespace LorvaVia.View.Security;

public partial class FacePage : LoadingPage
{
    public FacePage()
    {
        InitializeComponent();
        InitializeLoadingPage();
        FaceIdInit();
    }

    public override void Localize()
    {
    }

    /// <summary>
    /// Runs unawaited from the constructor, so it acts only if BindingContext is already a
    /// SecurityViewModel at construction time; otherwise it returns silently.
    /// </summary>
    async void FaceIdInit()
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
                // When the token check fails, no message is appended, so no alert is shown and the
                // page is not popped.
                if (await vm.ValidAuthToken())
                {
                    EnableFace();
                }
                break;

            case FingerprintAvailability.NoFingerprint:
                errorMessage.AppendLine(LorvaVia.Properties.Resources.FaceNoFace);
                break;

            case FingerprintAvailability.NoPermission:
                errorMessage.AppendLine(LorvaVia.Properties.Resources.FaceNoPermission);
                break;

            default:
                errorMessage.AppendLine(LorvaVia.Properties.Resources.FaceSetError);
                break;
        }

        // Only the non-available branches append text, so any content here means setup cannot
        // continue.
        if (errorMessage.Length > 0)
        {
            await DisplayAlert(LorvaVia.Properties.Resources.Error, errorMessage.ToString(), LorvaVia.Properties.Resources.OK);
            await vm.PopAllModalsAsync();
        }
    }

    async void EnableFace()
    {
        if (BindingContext is not SecurityViewModel vm)
        {
            return;
        }
        AppSettings.SetForKey("setFace", true);
        AppSettings.SetForKey("authMethod", Const.AuthorizationMethod.Face.ToString());
        AppSettings.SetForKey("authLoginSaved", true);

        AppSettings.SetForKey("setGesture", false);
        AppSettings.SetForKey("setFingerprint", false);
        AppSettings.SetForKey("setPin", false);

        await vm.LoginMethodSetDialog();

        await vm.PopAllModalsAsync();
    }
}
