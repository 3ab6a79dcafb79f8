namespace LorvaVia.View;

/// <summary>
/// Menu page named in App.InitPageModels; for now it stands with its title only.
/// </summary>
public class OsobniUcetPage : ContentPage
{
    public OsobniUcetPage()
    {
        Title = Properties.Resources.PersonalAccount;
    }
}
