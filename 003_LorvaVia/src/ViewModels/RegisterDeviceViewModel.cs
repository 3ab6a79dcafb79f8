using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using LorvaVia.Helpers;
using LorvaVia.Model;
using LorvaVia.Model.Security;
using LorvaVia.Plugin.DeviceInfos;
using LorvaVia.WebService;
using LorvaVia.Constants;
using Microsoft.Maui.Platform;
using LorvaVia.Themes;

namespace LorvaVia.ViewModels;

/// <summary>
/// Adds nothing to BaseViewModel; the constructor is empty.
/// </summary>
public class RegisterDeviceViewModel : BaseViewModel
{
    public RegisterDeviceViewModel()
    {

    }
}
