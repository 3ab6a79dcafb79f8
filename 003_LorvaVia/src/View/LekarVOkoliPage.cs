namespace LorvaVia.View;

/// <summary>
/// Menu page named in App.InitPageModels; for now it stands with its title only.
/// </summary>
public class LekarVOkoliPage : ContentPage
{
    public LekarVOkoliPage()
    {
        Title = Properties.Resources.DoctorNearby;
    }
}
