/*
 * Lists the personal account's cached refunds newest first and fills a summary with their date
 * range, record count and total amount. Tapping a row opens a read-only detail page showing that
 * refund's program name, date and amount.
 */
using System.Collections.Generic;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.View.CustomElements;
using LorvaVia.View.Details;

namespace LorvaVia.View.OsobniUcet {
	public partial class Ou_RefundacePage : ContentPage {
		public Ou_RefundacePage() {
			InitializeComponent();

			Title = Properties.Resources.Refundance;

			// The query is lazy, so each Count, Min, Max and Sum below re-runs the sort. A null
			// cached list leaves the list empty and the summary untouched.
			var refundace = App.InMemory.OsobniUcet.refundace?.OrderByDescending(x => x.datum);
			summaryListView.ItemsSource = refundace;
			if (refundace != null && refundace.Count() > 0) {
				// The range uses d.M.yyyy without leading zeros, unlike the detail page's
				// dd.MM.yyyy.
				listSummary.Date = String.Format("{0} - {1}", refundace.Min(x => x.datum).ToString("d.M.yyyy"), refundace.Max(x => x.datum).ToString("d.M.yyyy"));
				listSummary.NumOfRecords = refundace.ToList().Count.ToString();
				listSummary.TotalAmount = refundace.Sum(x => x.castka).ToString();
			}
		}

		public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e) {
			if (e.Item == null) return;

			var item = e.Item as Refundance;
			await Navigation.PushAsync(new DetailPage(Properties.Resources.Refundance, CreateRefundanceList(item), false));

			//Deselect Item
			((ListView)sender).SelectedItem = null;
		}

		static List<ReadOnlyModel> CreateRefundanceList(Refundance refundance) {
			// Rows depend on the cached list being non-null rather than on the passed refund; a
			// null list yields an empty detail page.
			return App.InMemory.OsobniUcet.refundace == null ? new List<ReadOnlyModel>() : new List<ReadOnlyModel> {
				new ReadOnlyModel(Properties.Resources.ProgramName, refundance.nazevPodprogramuRF, false),
				new ReadOnlyModel(Properties.Resources.Date, refundance.datum.ToString("dd.MM.yyyy"), false),
				new ReadOnlyModel(Properties.Resources.Amount, refundance.castka.ToCzCurrency(), false)
			};
		}
	}
}
