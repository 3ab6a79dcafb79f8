namespace LorvaVia.View;

/// <summary>
/// Menu page named in App.InitPageModels; for now it stands with its title only.
/// </summary>
public class PrehledyPage : ContentPage
{
    public PrehledyPage()
    {
        Title = Properties.Resources.Reviews;
    }
}
