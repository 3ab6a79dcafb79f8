/*
 * Shows the detail of one nearby doctor and lets the current user add it to, or remove it from,
 * their attending doctors. The constructor reloads the doctor with its children from the main
 * connection, fills the list and checks whether the add button should be enabled. With delete set,
 * a toolbar delete item replaces the add button. Both handlers change the user's attending doctors
 * through Database.DbInstance and then pop back.
 */
using SQLiteNetExtensions.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DBModel;

namespace LorvaVia.View.OsetrujiciLekari;

public partial class OsetrujiciLekariDetail : ContentPage
{
    LekarVOkoli lekar;

    /// <summary>
    /// Konstruktor detailu
    /// </summary>
    /// <param name="lekar"></param>
    /// <param name="delete">Zda zobrazit tlačítko pro smazání</param>
    public OsetrujiciLekariDetail(LekarVOkoli lekar, bool delete = false)
    {
        this.lekar = lekar;
        InitializeComponent();        
        // The doctor is reloaded by id with recursive children, so the list shows the stored
        // record and its related rows rather than the object passed in.
        lstDetail.ItemsSource = OsetrujiciLekariPage.CreateLekarList(App.DB.ConnMain.FindWithChildren<LekarVOkoli>(lekar.id, true));
        btnAdd.Text = Properties.Resources.AddToAttendingDoctor;
        // The row count is checked first so GetWithChildren only runs when the current user has a
        // saved record; the button is disabled when any of their doctors has the same icz.
        if (App.DB.ConnMain.Table<OsetrujiciLekariUzivatele>().Where(t => t.userId == App.Users.Current.userId).Count() > 0 &&
            App.DB.ConnMain.GetWithChildren<OsetrujiciLekariUzivatele>(App.Users.Current.userId).lekari.Any(x => x.icz == lekar.icz))
        {
            btnAdd.IsEnabled = false;
        }
        Title = lekar.nazev1;

        if (delete)
        {
            ToolbarItem delete_button = new ToolbarItem();
            delete_button.IconImageSource = "ico_delete.png";
            delete_button.Clicked += btnDelete_Clicked;
            this.ToolbarItems.Add(delete_button);
            // In delete mode the add button is hidden, so only one action is offered.
            btnAdd.IsVisible = false;
        }
    }

    /// <summary>
    /// Konstruktor detailu
    /// </summary>
    /// <param name="lekar"></param>
    public OsetrujiciLekariDetail(LekarVOkoliDto lekar)
        : this(App.DB.ConnMain.Table<LekarVOkoli>().Where(t => t.icz == lekar.icz).First())
    {
    }


    /// <summary>
    /// Tlačítko pro přidání do zobrazení
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void btnAdd_Clicked(object sender, EventArgs e)
    {
        Database.DbInstance.addToAttendingDoctors(lekar, false);
        await Navigation.PopAsync();
    }

    /// <summary>
    /// Tlačítko pro smazání ze zobrazení
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void btnDelete_Clicked(object sender, EventArgs e)
    {
        // Deleting and leaving the page happen only when the user confirms with Yes.
        if (await DisplayAlert(Properties.Resources.Delete, Properties.Resources.RequestDelete, Properties.Resources.Yes, Properties.Resources.No))
        {
            Database.DbInstance.deleteAttendingDoctors(lekar);
            await Navigation.PopAsync();
        }
    }

    /// <summary>
    /// Zrušeí výběru
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lstDetail_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        (sender as ListView).SelectedItem = null;
    }
}
