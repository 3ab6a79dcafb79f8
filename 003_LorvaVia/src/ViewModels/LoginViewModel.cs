/*
 * A view model that derives from BaseViewModel, with an empty constructor and no members of its
 * own.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using LorvaVia.Extensions;
using LorvaVia.Properties;
using LorvaVia.WebService;

namespace LorvaVia.ViewModels;

public class LoginViewModel : BaseViewModel
{
    public LoginViewModel()
    {
    }
}
