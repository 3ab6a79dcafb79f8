/*
 * Shows medicinal product records from its view model and, each time the page appears, loads them
 * and fills a summary with their date range, count and summed amount. The view model is read from
 * BindingContext, so that must be set before the page appears. Checkboxes mark records for a
 * complaint form, and leaving the page clears those marks. Taps open a record detail, the filter
 * page or the generated form.
 */
using Microsoft.Maui.Controls.Internals;

using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;

using Microsoft.Maui.Controls.Xaml;
using LorvaVia.Model.DtoModel;
using LorvaVia.ViewModels.OsobniUcet;
using LorvaVia.View.Details;
using LorvaVia.Model;
namespace LorvaVia.View.OsobniUcet;

public partial class Ou_LecivePripravkyPage : ContentPage
{
    /// <summary>
    /// Resolved from BindingContext on each access rather than stored.
    /// </summary>
    OuLecivePripravkyViewModel _vm => BindingContext as OuLecivePripravkyViewModel;



    public Ou_LecivePripravkyPage()
    {
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        try
        {

            await _vm.LoadData();

            if (this._vm.GridRecords != null && this._vm.GridRecords.Count > 0)
            {

                // The range runs from the earliest to the latest record date, formatted d.M.yyyy,
                // so day and month have no leading zeros.
                listSummary.Date = this._vm.GridRecords.Min(x => x.GetDatum).ToString("d.M.yyyy") + " - " + this._vm.GridRecords.Max(x => x.GetDatum).ToString("d.M.yyyy");
                listSummary.NumOfRecords = this._vm.GridRecords.Count.ToString();
                listSummary.TotalAmount = this._vm.GridRecords.Sum(x => x.GetCastka).ToString();
            }

        }
        catch (Exception ex)
        {

            // Any failure in loading or building the summary ends in this one generic alert.
            await DisplayAlert(Properties.Resources.Error, Properties.Resources.ErrorLoading, Properties.Resources.OK);
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Clears complaint selections so they do not carry over to the next visit.
        this._vm.UncheckedCheckboxes();
    }

    private async void claimBtn_Clicked(object sender, EventArgs e)
    {
        var url = await this._vm.GenerateComplaintForm();

        if (url != null)
        {
            // A URL at or above Const.urlLimit is not opened and an alert is shown instead; a null
            // URL does nothing.
            if (url.Length < Properties.Const.urlLimit)
            {
                if (url != null)
                {
                    var formularModel = new FormularPageModel();
                    formularModel.Url = url;
                    formularModel.Name = Properties.Resources.ComplaintForm;

                    await Navigation.PushAsync(new FormularPage(formularModel));
                }
            }
            else
            {
                await DisplayAlert(Properties.Resources.UrlToLong, Properties.Resources.UrlToLongDesc, Properties.Resources.OK);
            }
        }
    }

    private async void recordGrid_Tap(object sender, DevExpress.Maui.DataGrid.DataGridGestureEventArgs e)
    {
        if (e.Item == null)
            return;

        var itemClicked = e.Item as Model.DtoModel.LecivePripravky;
        await Navigation.PushAsync(new DetailPage(Properties.Resources.MedicinalProducts, this._vm.CreateLecivePripravkyList(itemClicked), false));
    }

    private async void ToolbarItem_Clicked(object sender, EventArgs e)
    {

        await Navigation.PushAsync(new Ou_FilterPage(this._vm.FilterModel));
    }

    private void complaintCheck_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        var checkbox = sender as CheckBox;
        // The checkbox sits in a grid cell, so its binding context is CellData and Item is the
        // row's record.
        var record = (checkbox.BindingContext as DevExpress.Maui.DataGrid.CellData).Item as LecivePripravky;
        record.IsComplaintCheckboxChecked = checkbox.IsChecked;
        // Passes the record's icz value on after the flag is set.
        this._vm.ShowSameIczRecords(record.icz);
    }
}
