using LorvaVia.Model.DtoModel;
using LorvaVia.ViewResources;

namespace LorvaVia.View;

/// <summary>
/// The signed-in person and the persons entrusted to them. Tapping one makes them the current user,
/// loads their basic data, drops the previous person's cached card, account and overviews, and
/// returns to the home screen.
/// </summary>
public class ZmenUzivatele : ContentPage
{
    public ZmenUzivatele()
    {
        Title = Properties.Resources.SwitchUser;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        var list = new ListView
        {
            ItemsSource = App.Users.entrustPersons,
            HasUnevenRows = true
        };
        list.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        list.ItemTapped += async (sender, e) =>
        {
            list.SelectedItem = null;
            App.Users.ChangeUserFromEntrustedPeople((Zastup)e.Item);
            await App.InitZakladniUdajeUzivatele();
            App.InMemory.Prukaz = null;
            App.InMemory.OsobniUcet = null;
            App.InMemory.VyuctovaniOSVC = null;
            App.InMemory.PojistneDobyList = new();
            App.InMemory.PrehledPlatebList = new();
            await Navigation.PopToRootAsync();
        };
        Content = list;
    }
}
