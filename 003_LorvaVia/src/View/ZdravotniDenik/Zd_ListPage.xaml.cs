/*
 * Lists the DenikUdalost rows whose Stav matches the status passed to the constructor, and opens a
 * detail page for a row when it is tapped. OnAppearing shows the loading overlay and queues
 * LoadData on the UI thread. LoadData rebuilds the shared _readOnlyModels list and then notifies
 * that GetReadOnlyModels changed. The tap handler takes the row's Guid from the tapped element's
 * binding context.
 */
using LorvaVia.View.Base;
using LorvaVia.Model;
using LorvaVia.Model.DBModel;
using LorvaVia.ViewResources;
using static LorvaVia.Properties.Const;

namespace LorvaVia.View.ZdravotniDenik;

public partial class Zd_ListPage : LoadingPage
{
    #region PROPERTIES

    private EUdalostStav _udalostTyp;

    /// <summary>
    /// ToList returns a new copy on each read, so later Clear calls don't change a list the view
    /// already holds.
    /// </summary>
    public IEnumerable<ReadOnlyModel> GetReadOnlyModels => _readOnlyModels.ToList();
    private List<ReadOnlyModel> _readOnlyModels = new();

    #endregion
    
    public Zd_ListPage(EUdalostStav typ)
    {
        _udalostTyp = typ;
        // Set before InitializeComponent so the XAML bindings resolve against this page's
        // properties.
        BindingContext = this;
        InitializeComponent();
        InitializeLoadingPage();
    }
    
    public override void Localize()
    {
        Title = TitleEUdalostStav[_udalostTyp];
    }

    protected override async void OnAppearing()
    {
        ShowLoadingOverlay();
        try
        {
            // Dispatch only queues LoadData on the UI thread, so Wait returns before the data is
            // loaded; the overlay is hidden once the list is filled.
            Task.Run(() =>
            {
                Dispatcher.Dispatch(() => { LoadData(); HideLoadingOverlay(); });
            }).Wait();
        }
        catch (Exception ex){}
    }
    
    private void LoadData()
    {
        try
        {
            // Stav is stored as an int, so the enum is cast before comparing.
            var resultUdalosti = App.DB.ConnMain.Table<DenikUdalost>()
                .Where(x => x.Stav == (int)_udalostTyp)
                .ToList();

            // Cleared before refilling so that appearing again doesn't duplicate entries.
            _readOnlyModels.Clear();
            
            foreach (var udalost in resultUdalosti)
            {
                // Datum is converted to device-local time for display.
                var date = udalost.Datum.LocalDateTime;
                _readOnlyModels.Add(new EditExpirationModel(false)
                {
                    GetDate = date,
                    Guid = udalost.Guid,
                    Title = udalost.Nazev,
                    Detail = udalost.Poznamka,
                });
            }
            
            // Without this notification the view keeps its earlier snapshot.
            OnPropertyChanged(nameof(GetReadOnlyModels));
        }
        catch (Exception ex){}
    }

    private async void Handle_ItemTapped(object sender, EventArgs e)
    {
        if (e == null) return;

        // The row template's HorizontalStackLayout carries the row model as its binding context.
        var itemModel = ((sender as HorizontalStackLayout)?.BindingContext as EditModel);

        var navigationPage = new NavigationPage(new Zd_DetailPage(itemModel!.Guid));
        {
            navigationPage.BarTextColor = Color.FromArgb("#ffffff");
            navigationPage.BarBackground = new LinearGradientBrush()
            {
                GradientStops =
                {
                    new GradientStop { Color = Color.FromArgb("#8DC02C"), Offset = 0.0f },
                    new GradientStop { Color = Color.FromArgb("#016D37"), Offset = 1f },
                }
            };
        };
        // The detail page is wrapped in its own NavigationPage so the modal has a styled bar.
        await Navigation.PushModalAsync(navigationPage);
    }
}
