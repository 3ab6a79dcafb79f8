#if ANDROID
using Android.Views;
using AndroidX.Core.View;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Platform;
#endif

namespace LorvaVia.Platforms.Android.Extension;

/// <summary>
/// Called from shared pages; a phone with no soft keyboard hides nothing.
/// </summary>
public static class KeyboardExtension
{
    public static void HideKeyboard()
    {
#if ANDROID
        if (Platform.CurrentActivity.CurrentFocus != null)
        {
            Platform.CurrentActivity
                .HideKeyboard(Platform.CurrentActivity.CurrentFocus);

            Platform.CurrentActivity.CurrentFocus.ClearFocus();
        }
#endif
    }
}
