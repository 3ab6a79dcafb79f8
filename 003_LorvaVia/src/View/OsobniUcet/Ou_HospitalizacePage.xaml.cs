/*
 * Lists the in-memory account's hospitalization records through a filter, summarizes them, and
 * opens a read-only detail page for a tapped record. The toolbar hands the same Filter instance to
 * the filter page. Changes made there take effect when OnAppearing runs again on return, which
 * re-filters the list and recomputes the summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Properties;
using LorvaVia.View.Details;
using LorvaVia.Extensions;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_HospitalizacePage : ContentPage
{
    public FilterModel Filter { get; set; }

    public Ou_HospitalizacePage()
    {
        InitializeComponent();
        Title = Properties.Resources.Hospitalization;

        // The filter's choices are the distinct facility names, sorted by name.
        Filter = new FilterModel(App.InMemory.OsobniUcet.hospitalizace.OrderBy(o => o.nazevZarizeni).Select(s => s.nazevZarizeni).Distinct().ToList());
    }

    protected override void OnAppearing()
    {
        try
        {
            var filteredList = Filter.GetFilteredList(App.InMemory.OsobniUcet.hospitalizace);
            summaryListView.ItemsSource = filteredList;

            // SUMMARY
            if (filteredList != null && filteredList.Count > 0)
            {
                // The summary is set only when the filtered list has records. An empty result
                // keeps the previous summary values. The range runs from the earliest to the
                // latest record date.
                listSummary.Date = $"{filteredList.Min(x => x.GetDatum).ToString("d.M.yyyy")} - {filteredList.Max(x => x.GetDatum).ToString("d.M.yyyy")}";
                listSummary.NumOfRecords = filteredList.Count.ToString();
                listSummary.TotalAmount = filteredList.Sum(x => x.GetCastka).ToString();
            }
        }
        catch (Exception)
        {
            // Any exception while filtering or summarizing shows an error alert. The alert is not
            // awaited.
            DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
            return;
        }
    }

    public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item == null)
            return;

        Hospitalizace item = e.Item as Hospitalizace;
        // Once the detail page is pushed, the selection is cleared so the same row can be tapped
        // again.
        await Navigation.PushAsync(new DetailPage(Properties.Resources.Hospitalization, CreateHospitalizaceList(item), false));

        ((ListView)sender).SelectedItem = null;
    }

    public static List<ReadOnlyModel> CreateHospitalizaceList(Hospitalizace hospitalizace)
    {
        // This checks the whole collection, not the passed record. It returns an empty list when
        // the account has no hospitalization collection.
        if (App.InMemory.OsobniUcet.hospitalizace == null)
            return [];

        return
        [
            new ReadOnlyModel(Properties.Resources.FacilityName, hospitalizace.nazevZarizeni, false),
            new ReadOnlyModel(Properties.Resources.ExpertiseTitle, hospitalizace.nazevOdbornosti, false),
            new ReadOnlyModel(Properties.Resources.WorkplaceExpertise, hospitalizace.odbornostPracoviste, false),
            new ReadOnlyModel(Properties.Resources.DateFrom, hospitalizace.peceOd.ToString("dd.MM.yyyy"), false),
            new ReadOnlyModel(Properties.Resources.DateTo, hospitalizace.peceDo.ToString("dd.MM.yyyy"), false),
            new ReadOnlyModel(Properties.Resources.Amount, hospitalizace.castka.ToCzCurrency(), false),
            new ReadOnlyModel(Properties.Resources.Icz, hospitalizace.icz, false)
        ];
    }

    private async void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Ou_FilterPage(Filter));
    }
}
