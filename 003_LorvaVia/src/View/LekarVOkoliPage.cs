/*
 * Reads every stored nearby-doctor record, measures its distance from the phone's current position
 * and lists the records closest first. The list is filled once, after the page is built. Without a
 * known position only an alert is shown and the list stays empty. Tapping a row pushes the detail
 * page for that record and clears the selection.
 */
using LorvaVia.Model;
using LorvaVia.Model.DBModel;
using LorvaVia.Utils;
using LorvaVia.View.CustomElements;
using LorvaVia.View.OsetrujiciLekari;
using LorvaVia.ViewResources;

namespace LorvaVia.View;

/// <summary>
/// The imported facilities nearest the phone's position first, with their distance and address; a
/// tap opens the doctor's detail, the toolbar the user's treating doctors.
/// </summary>
public class LekarVOkoliPage : ContentPage
{
    readonly FastScrollListView lstLekari;

    public LekarVOkoliPage()
    {
        Title = Properties.Resources.DoctorNearby;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        var attendingDoctors = new ToolbarItem { Text = Properties.Resources.AttendingDoctors };
        attendingDoctors.Clicked += async (s, e) => await Navigation.PushAsync(new OsetrujiciLekariPage());
        ToolbarItems.Add(attendingDoctors);

        lstLekari = new FastScrollListView { HasUnevenRows = true };
        lstLekari.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        lstLekari.ItemTapped += lstLekari_ItemTapped;
        Content = lstLekari;

        // Dispatched so that the location request and the database read start after the
        // constructor returns.
        Dispatcher.Dispatch(LoadDoctors);
    }

    private async void LoadDoctors()
    {
        await LocationUtils.UpdateCurrentPosition();
        if (App.Location == null)
        {
            await DisplayAlert(Properties.Resources.Location, Properties.Resources.LocationEnable, Properties.Resources.OK);
            return;
        }

        // Distance is in kilometres rounded to one decimal, so 3.456 km becomes 3.5. Street and
        // house number are joined with a space.
        lstLekari.ItemsSource = App.DB.ConnMain.Table<LekarVOkoli>().ToList()
            .Select(l => new LekarVOkoliDto
            {
                nazev1 = l.nazev1,
                ico = l.ico.ToString(),
                icz = l.icz,
                ulice = $"{l.ulice} {l.cisloPopisne}",
                psc = l.psc.ToString(),
                obec = l.obec,
                latit = l.latit,
                longit = l.longit,
                distance = Math.Round(Location.CalculateDistance(App.Location, l.latit, l.longit, DistanceUnits.Kilometers), 1),
                IsEnabled = true
            })
            .OrderBy(l => l.distance)
            .ToList();
    }

    private async void lstLekari_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is LekarVOkoliDto lekar)
        {
            await Navigation.PushAsync(new OsetrujiciLekariDetail(lekar));
        }
        // Cleared for any tapped item, so the row does not stay highlighted.
        lstLekari.SelectedItem = null;
    }
}
