/*
 * Shows the personal account's capitation records as a filterable list with a summary of their
 * date range, record count and total amount. The constructor builds a FilterModel from the
 * facility names, and the toolbar passes that same FilterModel to the filter page. Each time the
 * page appears, the filter is reapplied to the in-memory records, and the list and summary are
 * refreshed. Tapping a row opens a detail page built from that record's fields.
 */
using CommunityToolkit.Maui.Views;
using System;
using LorvaVia.View.CustomElements;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Extensions;
using Microsoft.Maui.Controls;
using System.Linq;
using System.Collections.Generic;
using LorvaVia.View.Details;
using LorvaVia.Properties;

namespace LorvaVia.View.OsobniUcet
{
    public partial class Ou_KapitacePage : ContentPage
    {
        #region Properties

        public FilterModel FilterModel { get; set; }

        #endregion Properties

        #region Constructors

        public Ou_KapitacePage()
        {
            InitializeComponent();
            Title = Properties.Resources.Capital;

            // Each facility name is offered once among the filter options, however many records
            // share it.
            FilterModel = new FilterModel(App.InMemory.OsobniUcet.kapitace.Select(s => s.nazevZarizeni).Distinct().ToList());
        }

        #endregion Constructors

        #region Methods

        protected override void OnAppearing()
        {
            // This runs on every appearance, so filter changes made on the filter page take effect
            // on returning here.
            var data = FilterModel.GetFilteredList(App.InMemory.OsobniUcet.kapitace);
            summaryListView.ItemsSource = data;
            // Min and Max throw on an empty sequence, so the summary is only set when at least one
            // record remains.
            if (data != null && data.Count > 0)
            {
                listSummary.Date = $"{data.Min(x => x.GetDatum).ToString("d.M.yyyy")} - {data.Max(x => x.GetDatum).ToString("d.M.yyyy")}";
                listSummary.NumOfRecords = data.Count.ToString();
                listSummary.TotalAmount = data.Sum(x => x.GetCastka).ToString();
            }
        }

        public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            Kapitace item = e.Item as Kapitace;
            // The selection is cleared only after the push completes, so the same row can be
            // tapped again.
            await Navigation.PushAsync(new DetailPage(Properties.Resources.Capital, CreateKapitaceList(item), readOnly: false));
            ((ListView)sender).SelectedItem = null;
        }

        private static List<ReadOnlyModel> CreateKapitaceList(Kapitace kapitace)
        {
            if (App.InMemory.OsobniUcet.kapitace == null) return [];
            return
            [
                new(Properties.Resources.FacilityName, kapitace.nazevZarizeni, false),
                new(Properties.Resources.DateFrom, kapitace.datumOd.ToString("dd.MM.yyyy"), false),
                new(Properties.Resources.DateTo, kapitace.datumDo.ToString("dd.MM.yyyy"), false),
                new(Properties.Resources.Amount, kapitace.castkaCelkem.ToCzCurrency(), false),
                new(Properties.Resources.Icz, kapitace.icz, false),
            ];
        }
        #endregion Methods

        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // The filter page gets this page's FilterModel, which OnAppearing reads when this page
            // is shown again.
            await Navigation.PushAsync(new Ou_FilterPage(this.FilterModel));
        }
    }
}
