/*
 * Code-behind for a page that lists ambulance transport records. Each time the page appears it
 * loads records through the view model and fills the summary with the date range, the record count
 * and the amount total. Row taps, the toolbar item and the claim button open the detail, filter
 * and complaint form pages. Checkbox changes are written onto the record and passed to the view
 * model, which clears the checkboxes when the page disappears.
 */
using LorvaVia.Model.DtoModel;
using LorvaVia.View.OsobniUcet;
using LorvaVia.ViewModels.OsobniUcet;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_AmbulancePage : ContentPage
{
    /// <summary>
    /// Read from BindingContext on every access, so it always follows the page's current context.
    /// </summary>
    private OuAmbulanceViewModel _vm => BindingContext as OuAmbulanceViewModel;

    public Ou_AmbulancePage()
	{
		InitializeComponent();
	}

    protected override async void OnAppearing()
    {
        try
        {
            await _vm.LoadData();

            // With no records the summary is left unchanged from any earlier load.
            if(_vm.GridRecords != null && _vm.GridRecords.Count > 0)
            {
                // Earliest and latest record dates, formatted day.month.year without leading
                // zeros.
                listSummary.Date = $"{_vm.GridRecords.Min(x => x.GetDatum).ToString("d.M.yyyy")} - {_vm.GridRecords.Max(x => x.GetDatum).ToString("d.M.yyyy")}";
                listSummary.NumOfRecords = _vm.GridRecords.Count.ToString();
                listSummary.TotalAmount = _vm.GridRecords.Sum(x => x.GetCastka).ToString();
            }
        }
        catch (Exception ex)
        {
            // Any failure while loading or building the summary ends here with one generic alert.
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Resets complaint selections so they do not carry over to the next visit.
        _vm.UncheckedCheckboxes();
    }

    private async void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Ou_FilterPage(_vm.FilterModel));
    }

    private async void recordGrid_Tap(object sender, DevExpress.Maui.DataGrid.DataGridGestureEventArgs e)
    {
        // Taps outside a data row give a null item and are ignored.
        if (e.Item == null)
            return;

        AmbulanceDoprava recordModel = e.Item as AmbulanceDoprava;
        await Navigation.PushAsync(new Details.DetailPage(Properties.Resources.AmbulanceTransport, _vm.CreateAmbulanceList(recordModel), false));
    }

    private async void claimBtn_Clicked(object sender, EventArgs e)
    {
        // A null result means no form is opened and nothing is shown.
        string? url = await _vm.GenerateComplaintForm();

        if (url != null)
        {
            // A URL at or over the limit is not opened; the user gets a warning instead.
            if (url.Length < Properties.Const.urlLimit)
            {
                var formularModel = new Model.FormularPageModel
                {
                    Url = url,
                    Name = Properties.Resources.ComplaintForm
                };
                await Navigation.PushAsync(new FormularPage(formularModel));
            }
            else
            {
                await DisplayAlert(Properties.Resources.UrlToLong, Properties.Resources.UrlToLongDesc, Properties.Resources.OK);
            }
        }
    }

    private void complaintCheck_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        CheckBox checkBox = sender as CheckBox;
        // The checkbox sits in a grid cell, so its binding context is the cell data and its Item
        // is the row's record.
        var recordContext = (checkBox.BindingContext as DevExpress.Maui.DataGrid.CellData).Item as Model.DtoModel.AmbulanceDoprava;
        recordContext.IsComplaintCheckboxChecked = checkBox.IsChecked;

        _vm.ShowSameIczRecords(recordContext.icz);
    }
}
