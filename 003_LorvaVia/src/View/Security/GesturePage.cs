/*
 * Works as a two-step check on _firstPattern: the first completed pattern is stored, the second
 * must equal it, and a mismatch clears the stored one and starts over. On a match, and only when
 * the view model confirms the auth token, the pattern goes to secure storage. The app settings
 * then make the gesture the chosen sign-in method. The grid has 3 × 3 touch points.
 */
using FaulandCc.MAUI.GesturePatternView;
using LorvaVia.Utils;
using LorvaVia.ViewModels;

namespace LorvaVia.View.Security;

/// <summary>
/// Sets the gesture sign-in: the pattern is drawn, then drawn again to confirm, and saved once
/// both match and the device pairing is still valid.
/// </summary>
public class GesturePage : ContentPage
{
    private readonly SecurityViewModel _vm = new SecurityViewModel();
    private readonly GesturePatternView _pattern;
    private readonly Label _info;
    /// <summary>
    /// Null while the first drawing is awaited, and set between the two drawings.
    /// </summary>
    private string _firstPattern;

    public GesturePage()
    {
        Title = Properties.Resources.Gesture;
        BindingContext = _vm;
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        _info = new Label { Text = Properties.Resources.GestureDraw, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(20) };
        _pattern = new GesturePatternView { StyleId = "gpv", HorizontalTouchPoints = 3, VerticalTouchPoints = 3, HeightRequest = 300, WidthRequest = 300 };
        _pattern.GesturePatternCompleted += OnPatternCompleted;
        var back = new Button { Text = Properties.Resources.Back };
        back.Clicked += async (sender, e) => await Navigation.PopModalAsync();

        Content = new StackLayout { Children = { _info, _pattern, back } };
    }

    private async void OnPatternCompleted(object sender, GesturePatternCompletedEventArgs e)
    {
        string pattern = e.GesturePatternValue;
        // Cleared right away so the grid is ready for the next drawing.
        _pattern.Clear();
        if (_firstPattern == null)
        {
            _firstPattern = pattern;
            _info.Text = Properties.Resources.GestureRepeat;
            return;
        }

        if (pattern != _firstPattern)
        {
            _firstPattern = null;
            _info.Text = Properties.Resources.GestureDraw;
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.GestureNeedSame, Properties.Resources.OK);
            return;
        }

        // An invalid token leaves the page open with the first pattern still stored.
        if (await _vm.ValidAuthToken())
        {
            await SaveGesture(pattern);
        }
    }

    private async Task SaveGesture(string pattern)
    {
        // Set before the store so the catch can undo it on failure.
        AppSettings.SetForKey("setGesture", true);
        try
        {
            await SecureStorage.Default.SetAsync("gesture", pattern);
        }
        catch
        {
            // The pattern is kept only in secure storage: where that fails, no gesture is set.
            AppSettings.SetForKey("setGesture", false);
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorGeneric, Properties.Resources.OK);
            return;
        }

        // Records the gesture as the chosen method by its enum name.
        AppSettings.SetForKey("authMethod", Properties.Const.AuthorizationMethod.Gesture.ToString());
        AppSettings.SetForKey("authLoginSaved", true);
        // The face, fingerprint and PIN flags are switched off so that only the gesture stays set.
        AppSettings.SetForKey("setFace", false);
        AppSettings.SetForKey("setFingerprint", false);
        AppSettings.SetForKey("setPin", false);
        await _vm.LoginMethodSetDialog();
        await _vm.PopAllModalsAsync();
    }
}
