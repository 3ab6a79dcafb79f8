/*
 * Security-screen view model. Its one helper closes every modal page on the app's main page
 * navigation.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using LorvaVia.Extensions;

namespace LorvaVia.ViewModels;

public class SecurityViewModel : BaseViewModel
{
    public async Task PopAllModalsAsync()
    {
        // The count is read once before the loop, so exactly the modals present at the start are
        // popped, one awaited call at a time.
        int modalCount = Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.ModalStack.Count;
        for (int i = 0; i < modalCount; i++)
        {
            await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PopModalAsync();
        }
    }

    public SecurityViewModel()
    {

    }
}
