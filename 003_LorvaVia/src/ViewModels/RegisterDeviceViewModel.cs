/*
 * A view model that derives from BaseViewModel and has only an empty constructor and no state of
 * its own.
 */
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using LorvaVia.Model;
using LorvaVia.WebService;
using Microsoft.Maui.Platform;

namespace LorvaVia.ViewModels;

public class RegisterDeviceViewModel : BaseViewModel
{
    public RegisterDeviceViewModel()
    {

    }
}
