/*
 * Opens a local file in another app. The path becomes a content URI from the app's file provider,
 * the MIME type comes from the file extension, and a view intent grants the receiving app read
 * access.
 */
using Android.Content;
using AndroidX.Core.Content;

[assembly: Microsoft.Maui.Controls.Dependency(typeof(LorvaVia.DependencyService.OpenFileAndroid))]
namespace LorvaVia.DependencyService;

/// <summary>
/// Android file viewer: opens a downloaded document through the app's file provider.
/// </summary>
public class OpenFileAndroid : IOpenFile
{
    public void Open(string path)
    {
        Java.IO.File file = new Java.IO.File(path);
        // The authority is the package name plus ".fileprovider", so it must match the provider
        // declared for this package.
        Android.Net.Uri fileUri = FileProvider.GetUriForFile(Android.App.Application.Context, Android.App.Application.Context.PackageName + ".fileprovider", file);
        Intent intent = new Intent(Intent.ActionView);
        intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);
        string extension = Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(path);
        string mimeType = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLower());
        intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetDataAndType(fileUri, mimeType);
        Android.App.Application.Context.StartActivity(intent);
    }
}
