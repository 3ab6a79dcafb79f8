using DevExpress.Maui.Core;
using DevExpress.Maui.Editors;
using LorvaVia.Extensions;
using LorvaVia.Helpers;
using LorvaVia.Helpers.Tools;
using LorvaVia.Helpers.Tools.Ehic;
using LorvaVia.Model;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_SouhrnPage : ContentPage
{
    /// <summary>
    /// Groups care-facility records for the chosen year, and month when one is set, into one row
    /// per facility with its summed amount.
    /// </summary>
    private void LoadZarizeni()
    {
        // Returns without building rows until the data has finished loading.
        if (!fullyLoaded)
            return;

        _ = Task.Factory.StartNew(l =>
        {
            // A month of 0 means the whole year, because WhereIf only adds the month filter when
            // month is not 0.
            var grouping = zarizeniList.Where(w => w.PeceDatum.Year == year)
                                       .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                       .GroupBy(g => g.NazevZarizeni)
                                       .OrderBy(o => o.Key)
                                       .Select(s => s.ToList())
                                       .ToList();

            // Cleared first so rows from the previously shown tab never mix with this tab's rows.
            _readOnlyModels.Clear();

            foreach (var item in grouping)
            {
                // Each group has at least one record, so item[0] always exists and gives the
                // shared name. For amounts 120 and 80 the Detail reads "200" followed by the
                // currency text.
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = item[0].NazevZarizeni,
                    Detail = $"{item.Sum(s => s.Castka)} {LorvaVia.Properties.Resources.Currency}",
                    IsEnabled = true
                });
            }

            // Tells the bound list to read the rebuilt rows again.
            OnPropertyChanged(nameof(GetReadOnlyModels));

        }, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// Same grouping by facility name as LoadZarizeni, but over the pharmacy records.
    /// </summary>
    private void LoadLekarny()
    {
        _ = Task.Factory.StartNew(l =>
        {
            var grouping = lekarnyList.Where(w => w.PeceDatum.Year == year)
                                      .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                      .GroupBy(g => g.NazevZarizeni)
                                      .OrderBy(o => o.Key)
                                      .Select(s => s.ToList())
                                      .ToList();

            _readOnlyModels.Clear();

            foreach (var item in grouping)
            {
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = item[0].NazevZarizeni,
                    Detail = $"{item.Sum(s => s.Castka)} {LorvaVia.Properties.Resources.Currency}",
                    IsEnabled = true
                });
            }

            OnPropertyChanged(nameof(GetReadOnlyModels));

        }, TaskCreationOptions.LongRunning);
    }
    /// <summary>
    /// Groups pharmacy records by medicine name instead of by facility.
    /// </summary>
    private void LoadLeky()
    {
        _ = Task.Factory.StartNew(l =>
        {
            // Names containing "kompenzace" are left out of the medicine totals. The match is
            // case-sensitive.
            var grouping = lekarnyList.Where(w => w.PeceDatum.Year == year && !w.NazevLP.Contains("kompenzace"))
                                      .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                      .GroupBy(g => g.NazevLP)
                                      .OrderBy(o => o.Key)
                                      .Select(s => s.ToList())
                                      .ToList();

            _readOnlyModels.Clear();

            foreach (var item in grouping)
            {
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = item[0].NazevLP,
                    Detail = $"{item.Sum(s => s.Castka)} {LorvaVia.Properties.Resources.Currency}",
                    IsEnabled = true
                });
            }

            OnPropertyChanged(nameof(GetReadOnlyModels));

        }, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// Groups care records by specialty. These rows keep IsEnabled unset, unlike the other tabs, so
    /// the tap handler treats them as not tappable.
    /// </summary>
    private void LoadOdbornost()
    {
        _ = Task.Factory.StartNew(l =>
        {
            var grouping = zarizeniList.Where(w => w.PeceDatum.Year == year)
                                       .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                       .GroupBy(g => g.NazevOdbornosti)
                                       .OrderBy(o => o.Key)
                                       .Select(s => s.ToList())
                                       .ToList();

            _readOnlyModels.Clear();

            foreach (var item in grouping)
            {
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = item[0].NazevOdbornosti,
                    Detail = $"{item.Sum(s => s.Castka)} {LorvaVia.Properties.Resources.Currency}"
                });
            }

            OnPropertyChanged(nameof(GetReadOnlyModels));
        }, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// Shows exactly one tab in the active colour and sets the other three to the inactive colour.
    /// </summary>
    private void ChangeTabDesign()
    {
        switch (selectedTab)
        {
            case LayoutTab.Zarizeni:
                btnZarizeni.TextColor = Color.FromArgb("#006D37");
                btnLekarna.TextColor = btnLeky.TextColor = btnOdbornost.TextColor = Color.FromArgb(LorvaVia.Properties.Resources.InActiveTabColor);
                break;
            case LayoutTab.Lekarna:
                btnLekarna.TextColor = Color.FromArgb("#006D37");
                btnZarizeni.TextColor = btnLeky.TextColor = btnOdbornost.TextColor = Color.FromArgb(LorvaVia.Properties.Resources.InActiveTabColor);
                break;
            case LayoutTab.Odbornost:
                btnOdbornost.TextColor = Color.FromArgb("#006D37");
                btnZarizeni.TextColor = btnLekarna.TextColor = btnLeky.TextColor = Color.FromArgb(LorvaVia.Properties.Resources.InActiveTabColor);
                break;
            case LayoutTab.Leky:
                btnLeky.TextColor = Color.FromArgb("#006D37");
                btnZarizeni.TextColor = btnLekarna.TextColor = btnOdbornost.TextColor = Color.FromArgb(LorvaVia.Properties.Resources.InActiveTabColor);
                break;
        }
    }

    /// <summary>
    /// Opens the record list behind a tapped summary row. Only the facility and pharmacy tabs have
    /// a detail page.
    /// </summary>
    private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is null)
            return;

        var item = e.Item as ReadOnlyModel;

        // Clears the selection on rows that are not enabled, so they never stay highlighted.
        if (!item.IsEnabled)
        {
            ((ListView)sender).SelectedItem = null;
            return;
        }

        switch (selectedTab)
        {
            case LayoutTab.Zarizeni:

                // These filters must match the ones used to build the row, with the same year,
                // month rule and name. Otherwise the detail list will not add up to the total
                // shown on the row.
                await Navigation.PushAsync(new Ou_SouhrnListPage(zarizeniList.Where(w => w.PeceDatum.Year == year && w.NazevZarizeni == item.Title)
                                                                             .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                                                             .ToList(), false));
                break;

            case LayoutTab.Lekarna:

                await Navigation.PushAsync(new Ou_SouhrnListPage(lekarnyList.Where(w => w.PeceDatum.Year == year && w.NazevZarizeni == item.Title)
                                                                             .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                                                             .ToList(), true));
                break;
        }

        ((ListView)sender).SelectedItem = null;
    }
}
