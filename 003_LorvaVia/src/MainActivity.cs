/*
 * Android launcher activity that starts in portrait and lets other code toggle landscape by
 * sending an OrientationMessage through the default weak-reference messenger; it also gives the
 * fingerprint plugin a resolver returning this activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui;
using Plugin.Fingerprint;
using LorvaVia.Extensions;

namespace LorvaVia;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density, ScreenOrientation = ScreenOrientation.Portrait)]
public class MainActivity : MauiAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        WeakReferenceMessenger.Default.Register<OrientationMessage>(this, (recipient, message) => {
            // AllowLandscape true sets Unspecified, letting the system choose orientation; false
            // locks the screen back to portrait.
            RequestedOrientation = message.AllowLandscape ? ScreenOrientation.Unspecified : ScreenOrientation.Portrait;
        });

        // Configure CrossFingerprint
        CrossFingerprint.SetCurrentActivityResolver(() => this);
    }
}
