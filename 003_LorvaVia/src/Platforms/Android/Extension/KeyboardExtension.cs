using Android.Views;
using AndroidX.Core.View;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Platform;

namespace LorvaVia.Platforms.Android.Extension;

public static class KeyboardExtension
{
    public static void HideKeyboard()
    {
        if (Platform.CurrentActivity.CurrentFocus != null)
        {
            Platform.CurrentActivity
                .HideKeyboard(Platform.CurrentActivity.CurrentFocus);

            Platform.CurrentActivity.CurrentFocus.ClearFocus();
        }
    }
}
