/*
 * A view model that derives from BaseViewModel and declares only an empty constructor, with no
 * state of its own.
 */
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Services;
using LorvaVia.WebService;

namespace LorvaVia.ViewModels;

public class NastavenViewModel : BaseViewModel
{
    public NastavenViewModel()
    {

    }
}
