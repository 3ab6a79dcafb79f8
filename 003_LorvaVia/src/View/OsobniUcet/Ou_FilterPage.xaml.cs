/*
 * Shows pickers for a filter value, a sort key and a sort direction, preloaded from the
 * FilterModel handed to the constructor. Saving writes the picks back into that same model object
 * and pops the page; resetting clears the filter and sort key first, then saves.
 */
using System.Diagnostics;
using LorvaVia.Model;
using LorvaVia.Properties;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_FilterPage : ContentPage
{
    public FilterModel Filter { get; set; }
    /// <summary>
    /// Kept in the same order as SortList, so a picker index maps to its enum value here and back
    /// through FindIndex.
    /// </summary>
    private readonly List<FilterModel.SortType> SortListValues = new() { FilterModel.SortType.Datum, FilterModel.SortType.Leky, FilterModel.SortType.Zarizeni, FilterModel.SortType.Castka };
    private readonly List<string> SortList = new() { Properties.Resources.Date, Properties.Resources.PaMedication, Properties.Resources.FacilityName, Properties.Resources.Amount };
    private readonly List<string> SortAsList = new() { Properties.Resources.Descending, Properties.Resources.Ascending };

    public Ou_FilterPage(FilterModel filterModel)
    {
        InitializeComponent();
        Filter = filterModel;
        Title = "Filtrace";

        filterPicker.ItemsSource = Filter.FilterList;
        filterPicker.SelectedItem = string.IsNullOrEmpty(Filter.SelectedFilter) ? Filter.FilterList[0] : Filter.SelectedFilter;
        sortPicker.ItemsSource = SortList;
        sortPicker.SelectedIndex = SortListValues.FindIndex(x => x == Filter.SelectedSortType);
        sortAscPicker.ItemsSource = SortAsList;
        // False gives 0 (Descending) and true gives 1 (Ascending), matching SortAsList; the save
        // handler reverses this with SelectedIndex != 0.
        sortAscPicker.SelectedIndex = Convert.ToInt32(Filter.IsSortAscending);

        // Frame 1 is the method that called this constructor, so its declaring type tells which
        // page opened the filter and picks the label.
        var parentPageName = new StackTrace().GetFrame(1).GetMethod().ReflectedType.ToString();

        if (parentPageName.Contains(typeof(Ou_LekyPage).FullName))
            filterPicker.LabelText = Properties.Resources.FilterByMedication;
        else
            filterPicker.LabelText = Properties.Resources.FilterByFacility;

        sortPicker.LabelText = Properties.Resources.SortBy;

        btnSave.Text = Properties.Resources.Save;
        btnReset.Text = Properties.Resources.Reset;
    }

    private void BtnSave_Clicked(object sender, EventArgs e)
    {
        // Index 0 is stored back as null, the "no filter" value the constructor and the view
        // models read.
        Filter.SelectedFilter = filterPicker.SelectedIndex == 0 ? null : (string)filterPicker.SelectedItem;
        Filter.SelectedSortType = SortListValues[sortPicker.SelectedIndex];
        Filter.IsSortAscending = sortAscPicker.SelectedIndex != 0;
        Navigation.PopAsync();
    }

    private void BtnReset_Clicked(object sender, EventArgs e)
    {
        filterPicker.SelectedIndex = 0;
        sortPicker.SelectedIndex = 0;
        // The sort direction picker is left as it is, so saving keeps the current direction.
        BtnSave_Clicked(sender, e);
    }
}
