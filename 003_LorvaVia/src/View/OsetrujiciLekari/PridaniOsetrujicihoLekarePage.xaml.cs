/*
 * Searches the local database for doctors whose name contains the typed text, shows the matches in
 * a list and opens a detail page for a tapped doctor. The find button's handler fills the list,
 * and the list's tap handler reads from it, so nothing can be opened before a search has filled
 * the list.
 */
using LorvaVia.Model.DBModel;
using LorvaVia.View.Base;
using Microsoft.Maui.Controls;
using LorvaVia.Properties;
using System.Collections.Generic;
using System;
using LorvaVia.CustomRenderers;

namespace LorvaVia.View.OsetrujiciLekari
{
    public partial class PridaniOsetrujicihoLekarePage : LoadingPage
    {
        public PridaniOsetrujicihoLekarePage()
        {
            InitializeComponent();
            InitializeLoadingPage();
        }

        public override void Localize()
        {
            txtName.Placeholder = LorvaVia.Properties.Resources.Name;
        }

        private void btnFind_Clicked(object sender, EventArgs e)
        {
            List<LekarVOkoli> list = new List<LekarVOkoli>();

            // An empty box runs no query, so the list is cleared and the nothing-found text is
            // shown.
            if (!string.IsNullOrEmpty(txtName.Text))
            {
                // For example " novak " becomes "NOVAK".
                var name = txtName.Text.ToUpper().Trim();

                var query = "SELECT * FROM LekarVOkoli WHERE nazev1 LIKE ? OR nazev2 LIKE ?";

                // Wrapping in % matches the text anywhere in the name; the same pattern fills both
                // placeholders, one per name column.
                var pattern = "%" + name + "%";

                list.AddRange(App.DB.ConnMain.Query<LekarVOkoli>(query, pattern, pattern));
            }

            // A new list replaces the old results on every search.
            lstLekari.ItemsSource = list;

            if (list.Count > 0)
            {
                lblNothingFound.Text = "";
            }
            else
            {
                lblNothingFound.Text = LorvaVia.Properties.Resources.NothingFound;
            }
        }

        private async void lstLekari_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            LekarVOkoli selectedItem = e.Item as LekarVOkoli;

            await Navigation.PushAsync(new OsetrujiciLekariDetail(selectedItem, false));

            //De-select the row.
            ((ListView)sender).SelectedItem = null;
        }
    }

}
