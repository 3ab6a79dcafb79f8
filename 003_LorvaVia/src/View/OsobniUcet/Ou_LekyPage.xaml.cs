/*
 * Code-behind for a page that lists medication records in a data grid from an OuLekyViewModel.
 * Each time the page appears it loads data and fills the summary with the date range, record count
 * and amount total. Tapping a row opens a detail page, and checking a row's checkbox marks it for
 * a complaint. The claim button then builds a form URL and opens it in a form page. Leaving the
 * page clears the checkboxes, and the toolbar opens a filter page with the view model's filter
 * model.
 */
using CommunityToolkit.Maui.Core;
using DevExpress.Maui.DataGrid;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model;
using LorvaVia.Properties;
using LorvaVia.View.Details;
using LorvaVia.ViewModels.OsobniUcet;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_LekyPage : ContentPage
{
    /// <summary>
    /// The view model is cast from BindingContext on every access rather than stored.
    /// </summary>
    private OuLekyViewModel _vm => BindingContext as OuLekyViewModel;

    public Ou_LekyPage()
    {
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        await _vm.LoadData();

        // The empty case is skipped because Min and Max throw on an empty sequence.
        if (_vm.GridRecords != null && _vm.GridRecords.Count > 0)
        {
            // Both dates use day.month.year without leading zeros, joined by a spaced dash.
            listSummary.Date = _vm.GridRecords.Min(x => x.GetDatum).ToString("d.M.yyyy") + " - " + _vm.GridRecords.Max(x => x.GetDatum).ToString("d.M.yyyy");
            listSummary.NumOfRecords = _vm.GridRecords.Count.ToString();
            listSummary.TotalAmount = _vm.GridRecords.Sum(x => x.GetCastka).ToString();

        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        _vm.UncheckedCheckboxes();
    }

    async private void recordGrid_Tap(object sender, DataGridGestureEventArgs e)
    {
        if (e.Item is null)
            return;

        var item = e.Item as Leky;

        await Navigation.PushAsync(new DetailPage(Properties.Resources.PaMedication, _vm.CreateLekyList(item), false));
    }

    async private void claimBtn_Clicked(object sender, EventArgs e)
    {
        var url = await _vm.GenerateComplaintForm();

        if (url != null)
        {
            // A URL at or over Const.urlLimit shows an alert instead of opening the form.
            if (url.Length < Const.urlLimit)
            {
                if (url is not null)
                {
                    var formularModel = new FormularPageModel
                    {
                        Url = url,
                        Name = Properties.Resources.ComplaintForm
                    };

                    await Navigation.PushAsync(new FormularPage(formularModel));

                }
            }
            else
            {
                await DisplayAlert(Properties.Resources.UrlToLong, Properties.Resources.UrlToLongDesc, Properties.Resources.OK);
            }
        }
    }

    private void complaintCheck_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        var checkBox = sender as CheckBox;
        // Each grid cell's BindingContext is a CellData whose Item is the row's Leky record.
        var item = (checkBox.BindingContext as CellData).Item as Leky;

        item.IsComplaintCheckboxChecked = checkBox.IsChecked;

        // The view model is given the record's icz after the flag is updated.
        _vm.ShowSameIczRecords(item.icz);
    }

    async private void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Ou_FilterPage(_vm.FilterModel));
    }
}
