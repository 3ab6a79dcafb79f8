using CommunityToolkit.Mvvm.Input;
using FaulandCc.Maui.GesturePattern.Control;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using LorvaVia.Constants;
using LorvaVia.Extensions;
using LorvaVia.Helpers;
using LorvaVia.Model;
using LorvaVia.Model.Security;
using LorvaVia.Pages;
using LorvaVia.Plugin.DeviceInfos;
using LorvaVia.Services;
using LorvaVia.WebService;

namespace LorvaVia.ViewModels;

/// <summary>
/// Only BaseViewModel members are available here; the constructor does nothing.
/// </summary>
public class NastavenViewModel : BaseViewModel
{
    public NastavenViewModel()
    {

    }
}
