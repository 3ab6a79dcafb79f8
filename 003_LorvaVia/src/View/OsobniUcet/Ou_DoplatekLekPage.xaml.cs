/*
 * Lists drug surcharge records from the in-memory personal account data, filtered by a FilterModel
 * whose options are the distinct facility names. Each time the page appears it re-runs the filter
 * and refreshes the list and its summary. Tapping a row opens a detail page built from label and
 * value pairs. The toolbar passes this same FilterModel instance to the filter page, and
 * OnAppearing reads it again when this page shows.
 */
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_DoplatekLekPage : ContentPage
{
    public FilterModel FilterModel { get; set; }
    

    public Ou_DoplatekLekPage()
    {
        InitializeComponent();
        Title = Properties.Resources.SurchargeForMedicalTreatment;

        // Facility options are collected once, at construction, so the filter's choices reflect
        // the records present when the page was created.
        FilterModel = new FilterModel(App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.doplatekLek.Select(s => s.nazevZarizeni).Distinct().ToList());
    }

    protected override void OnAppearing()
    {
        var filteredData = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.doplatekLek);
        summaryListView.ItemsSource = filteredData;
        
        // On an empty result the summary is cleared, so it never shows an earlier showing's values.
        if(filteredData != null && filteredData.Count > 0)
        {
            // The range runs from the earliest to the latest GetDatum, formatted without leading
            // zeros, unlike the detail page's "dd.MM.yyyy".
            listSummary.Date = $"{filteredData.Min(x => x.GetDatum).ToString("d.M.yyyy")} - {filteredData.Max(x => x.GetDatum).ToString("d.M.yyyy")}";
            listSummary.NumOfRecords = filteredData.Count.ToString();
            listSummary.TotalAmount = filteredData.Sum(x => x.GetCastka).ToString();
        }
        else
        {
            listSummary.Date = string.Empty;
            listSummary.NumOfRecords = "0";
            listSummary.TotalAmount = "0";
        }
    }

    public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        // Taps that carry no item are ignored.
        if (e.Item == null) return;
        
        DoplatekLek item = e.Item as DoplatekLek;
        // After the detail page is pushed, the row selection is reset so the same row can be
        // tapped again.
        await Navigation.PushAsync(new Details.DetailPage(Properties.Resources.SurchargeForMedicalTreatment, CreateDoplatekLekList(item)));
        ((ListView)sender).SelectedItem = null;
    }

    private static List<ReadOnlyModel> CreateDoplatekLekList(DoplatekLek doplatekLek)
    {
        // This checks the collection on App.InMemory, not the passed record; when the collection
        // is missing, the detail page gets no rows.
        if (App.InMemory.OsobniUcet?.zapocitatelneRPAPoplatky?.doplatekLek == null)
            return new List<ReadOnlyModel>();
        
        return new List<ReadOnlyModel>()
        {
            new ReadOnlyModel(Properties.Resources.FacilityName, doplatekLek.nazevZarizeni),
            new ReadOnlyModel(Properties.Resources.PublicationDate, doplatekLek.datumVydani.ToString("dd.MM.yyyy")),
            new ReadOnlyModel(Properties.Resources.NameLp, doplatekLek.nazevLP),
            new ReadOnlyModel(Properties.Resources.QuantityLp, doplatekLek.mnozstviLP.ToString()),
            new ReadOnlyModel(Properties.Resources.Amount, doplatekLek.castkaCelkem.ToCzCurrency()),
            new ReadOnlyModel(Properties.Resources.Icz, doplatekLek.icz),
        };
    }
    
    private async void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Ou_FilterPage(FilterModel));
    }
}
