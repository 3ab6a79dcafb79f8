/*
 * Lists the spa-stay records from App.InMemory, narrowed by a FilterModel whose options are the
 * distinct facility names. Each time the page appears it reapplies the filter and refreshes the
 * summary. Tapping a row opens a read-only detail page, and the toolbar opens the filter page with
 * the same FilterModel instance, which OnAppearing reads again on return.
 */
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_LaznePage : ContentPage
{
    public FilterModel FilterModel { get; set; }

    public Ou_LaznePage()
    {
        InitializeComponent();
        Title = Properties.Resources.Spa;
        // The facility options are built only once, here, so names added to the in-memory data
        // later do not appear in the filter.
        FilterModel = new(App.InMemory.OsobniUcet.lazne.Select(s => s.nazevZarizeni).Distinct().ToList());
    }

    protected override void OnAppearing()
    {
        var filteredList = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.lazne);
        summaryListView.ItemsSource = filteredList;
        // For an empty or null result the summary keeps whatever values it showed before.
        if (filteredList != null && filteredList.Count > 0)
        {
            listSummary.Date = $"{filteredList.Min(x => x.GetDatum).ToString("d.M.yyyy")} - {filteredList.Max(x => x.GetDatum).ToString("d.M.yyyy")}";
            listSummary.NumOfRecords = filteredList.Count.ToString();
            listSummary.TotalAmount = filteredList.Sum(x => x.GetCastka).ToString();
        }
    }

    public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item == null)
        {
            return;
        }

        Lazne? lazne = e.Item as Lazne;

        await Navigation.PushAsync(new Details.DetailPage(Properties.Resources.Spa, CreateLazneList(lazne), false));
        ((ListView)sender).SelectedItem = null;
    }

    private static List<ReadOnlyModel> CreateLazneList(Lazne lazne)
    {
        if (App.InMemory.OsobniUcet.lazne == null)
        {
            return new();
        }
        // The dates use zero-padded dd.MM.yyyy, unlike the summary's d.M.yyyy.
        return new List<ReadOnlyModel>
        {
            new ReadOnlyModel(Properties.Resources.FacilityName, lazne.nazevZarizeni, false),
            new ReadOnlyModel(Properties.Resources.DateFrom, lazne.peceOd.ToString("dd.MM.yyyy"), false),
            new ReadOnlyModel(Properties.Resources.DateTo, lazne.peceDo.ToString("dd.MM.yyyy"), false),
            new ReadOnlyModel(Properties.Resources.Amount, lazne.castkaCelkem.ToCzCurrency(), false),
            new ReadOnlyModel(Properties.Resources.Icz, lazne.icz, false)
        };
    }

    private async void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Ou_FilterPage(FilterModel));
    }
}
