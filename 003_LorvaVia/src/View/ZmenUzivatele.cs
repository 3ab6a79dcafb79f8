namespace LorvaVia.View;

/// <summary>
/// Menu page named in App.InitPageModels; for now it stands with its title only.
/// </summary>
public class ZmenUzivatele : ContentPage
{
    public ZmenUzivatele()
    {
        Title = Properties.Resources.SwitchUser;
    }
}
