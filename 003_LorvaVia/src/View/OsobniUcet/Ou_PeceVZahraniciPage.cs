/*
 * Shows the account's care-abroad records newest first, with a summary of their date range, count
 * and total amount. Tapping a record turns it into labelled country, type, date and amount fields
 * and opens them on a read-only detail page.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using LorvaVia.Extensions;

namespace LorvaVia.View.OsobniUcet
{
    // XAML Page - C# part (Code Behind)
    public partial class Ou_PeceVZahraniciPage
    {
        public Ou_PeceVZahraniciPage()
	    {
		    InitializeComponent();
		    Title = Properties.Resources.CareAbroad;
	        // This is a lazy query, so each later Count, Min, Max, ToList and Sum re-runs the sort
	        // over the source.
	        var peceZahranici = App.InMemory.OsobniUcet.peceZahranici?.OrderByDescending(x => x.datum);
	        summaryListView.ItemsSource = peceZahranici;
		    // The summary is filled only for a non-empty list; otherwise it keeps its defaults.
		    if (peceZahranici != null && peceZahranici.Count() > 0)
	        {
	            // Dates here have no leading zeros, unlike the dd.MM.yyyy format on the detail
	            // page.
	            listSummary.Date = $"{peceZahranici.Min(x => x.datum):d.M.yyyy} - {peceZahranici.Max(x => x.datum):d.M.yyyy}";
			    listSummary.NumOfRecords = peceZahranici.ToList().Count.ToString();
	            listSummary.TotalAmount = peceZahranici.Sum(x => x.castka).ToString();
	        }
	    }
		
	    public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
	    {
            if(e.Item == null)
                return;

            var peceVZahranici = e.Item as Model.DtoModel.PeceVZahranici;

            // Selection is cleared only after the push completes.
            await Navigation.PushAsync(new Details.DetailPage(Properties.Resources.CareAbroad, CreatePeceVZahraniciList(peceVZahranici), false));
		    ((ListView) sender).SelectedItem = null;
	    }

        private static List<Model.ReadOnlyModel> CreatePeceVZahraniciList(Model.DtoModel.PeceVZahranici peceVZahranici)
        {
            // With no loaded collection, the detail page gets an empty field list.
            if (App.InMemory.OsobniUcet.peceZahranici == null)
                return new List<Model.ReadOnlyModel>();

            return new List<Model.ReadOnlyModel>
            {
                new Model.ReadOnlyModel(Properties.Resources.Country, peceVZahranici.zeme, false),
                new Model.ReadOnlyModel(Properties.Resources.Type, peceVZahranici.typ, false),
                new Model.ReadOnlyModel(Properties.Resources.Date,
                    peceVZahranici.datum.ToString("dd.MM.yyyy"), false),
                new Model.ReadOnlyModel(Properties.Resources.Amount, peceVZahranici.castka.ToCzCurrency(), false),
            };
        }
	}
}
