using LorvaVia.Extensions;
using LorvaVia.Helpers;
using LorvaVia.Model;
using LorvaVia.Pages;
using LorvaVia.Plugin.DeviceInfos;

namespace LorvaVia.ViewModels;

/// <summary>
/// Empty shell over BaseViewModel; all behavior comes from the base class.
/// </summary>
public class LoginMethodViewModel : BaseViewModel
{
    public LoginMethodViewModel()
    {
    }
}
