/*
 * Opens the app's store page for a review, first through the store app's market URI. If starting
 * that fails, it tries the store's web page. If that also fails, the error message is written to
 * the console and the exception is rethrown to the caller.
 */
[assembly: Microsoft.Maui.Controls.Dependency(typeof(LorvaVia.DependencyService.RateAppAndroid))]
namespace LorvaVia.DependencyService;

/// <summary>
/// Android store review: opens the app's page in the store.
/// </summary>
public class RateAppAndroid : IRateApp
{
    public void OpenStoreReviewPage()
    {
        try 
        {
            var intent = GetRateIntent("market://details?id=cz.obvefen.LorvaVia");
            global::Android.App.Application.Context.StartActivity(intent);
        }
        catch (Exception)
        {
            try
            {
                var intent = GetRateIntent("https://play.google.com/store/apps/details?id=cz.obvefen.LorvaVia");
                global::Android.App.Application.Context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }
    }
    /// <summary>
    /// Builds a view intent for the given URI. NoHistory keeps the store page out of the back
    /// stack, and the API level check picks NewDocument on level 21 and above and
    /// ClearWhenTaskReset below it.
    /// </summary>
    private global::Android.Content.Intent GetRateIntent(string url)
    {
        var intent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionView, global::Android.Net.Uri.Parse(url));
        intent.AddFlags(global::Android.Content.ActivityFlags.NoHistory);
        intent.AddFlags(global::Android.Content.ActivityFlags.MultipleTask);
        if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
        {
            intent.AddFlags(global::Android.Content.ActivityFlags.NewDocument);
        }
        else
        {
            intent.AddFlags(global::Android.Content.ActivityFlags.ClearWhenTaskReset);
        }
        intent.SetFlags(global::Android.Content.ActivityFlags.ClearTop);
        intent.SetFlags(global::Android.Content.ActivityFlags.NewTask);
        return intent;
    }
}
