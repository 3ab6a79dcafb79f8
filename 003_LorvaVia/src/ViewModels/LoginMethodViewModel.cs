/*
 * A view model that derives from BaseViewModel and adds nothing beyond an empty constructor.
 */
using LorvaVia.Extensions;
using LorvaVia.Model;

namespace LorvaVia.ViewModels;

public class LoginMethodViewModel : BaseViewModel
{
    public LoginMethodViewModel()
    {
    }
}
