/*
 * Lists the zapocitatelnyRP records of the in-memory personal account, newest first, with a
 * summary of date range, record count and total amount, and opens a read-only detail page for a
 * tapped record. The constructor reads the shared App.InMemory data once, and the tap handler
 * turns the tapped item into label/value rows.
 */
using LorvaVia.Extensions;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_ZapocitatelnyRPPage : ContentPage
{
	public Ou_ZapocitatelnyRPPage()
	{
		InitializeComponent();
        Title = Properties.Resources.RecommendedRp;

        // When the collection is null, list stays null, so the summary is skipped. The ordering is
        // deferred and is re-run by each later Min, Max, Count and Sum.
        var list = App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.zapocitatelnyRP?.OrderByDescending(x => x.datum);
        summaryListView.ItemsSource = list;

        if (list != null && list.Any())
		{
			// Min and Max give the range regardless of sort order.
			listSummary.Date = $"{list.Min(x => x.datum).ToString("d.M.yyyy")} - {list.Max(x => x.datum).ToString("d.M.yyyy")}";
            listSummary.NumOfRecords = list.ToList().Count.ToString();
		    // Each castka must parse as a whole number; "150" and "250" give "400".
		    listSummary.TotalAmount = list.Sum(x => long.Parse(x.castka)).ToString();
		}
	}

    public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item == null) return;
        var item = e.Item as LorvaVia.Model.DtoModel.ZapocitatelnyRP;
        // Deselection runs only after the push completes, so the row isn't left highlighted.
        await Navigation.PushAsync(new Details.DetailPage(Properties.Resources.RecommendedRp, CreateZapocitatelnyRPList(item), false));

        //deselect list item
        ((Microsoft.Maui.Controls.ListView)sender).SelectedItem = null;
    }

    /// <summary>
    /// Returns no rows if the shared collection is null, otherwise eight rows in fixed order.
    /// </summary>
    private static List<LorvaVia.Model.ReadOnlyModel> CreateZapocitatelnyRPList(LorvaVia.Model.DtoModel.ZapocitatelnyRP zapocitatelnyRP)
    {
        if (App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.zapocitatelnyRP == null)
            return new List<Model.ReadOnlyModel>();

        return new List<LorvaVia.Model.ReadOnlyModel>
        {
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.FacilityName, zapocitatelnyRP.nazevZarizeni, false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.NameOfCountableRP, zapocitatelnyRP.nazevZapocitatelnehoRP, false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.ExpertiseTitle, zapocitatelnyRP.nazevOdbornosti, false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.WorkplaceExpertise, zapocitatelnyRP.odbornostPracoviste, false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.Date, zapocitatelnyRP.datum.ToString("dd.MM.yyyy"), false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.Quantity, zapocitatelnyRP.pocet, false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.Amount, zapocitatelnyRP.castka.ToCzCurrency(), false),
            new LorvaVia.Model.ReadOnlyModel(Properties.Resources.Icz, zapocitatelnyRP.icz, false)
        };
    }
}
