using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Maui.Editors;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.Properties;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_SouhrnPage
{
    /// <summary>
    /// Returns a new list each time, so callers cannot change _readOnlyModels through it.
    /// </summary>
    public IEnumerable<ReadOnlyModel> GetReadOnlyModels => _readOnlyModels.ToList();

    /// <summary>
    /// Index 0 stands for the whole year, so a picker index of 1 to 12 is the calendar month
    /// number.
    /// </summary>
    private readonly List<string> MonthList =
    [
        Resources.AllYear,
        Resources.January,
        Resources.February,
        Resources.March,
        Resources.April,
        Resources.May,
        Resources.June,
        Resources.July,
        Resources.August,
        Resources.September,
        Resources.October,
        Resources.November,
        Resources.December
    ];

    private readonly List<SummaryItemModel> lekarnyList = [];
    private readonly List<SummaryItemModel> lekyList = [];
    private readonly List<SummaryItemModel> zarizeniList = [];

    private List<ReadOnlyModel> _readOnlyModels = new();

    private LayoutTab selectedTab;
    private int month;
    private int year;
    private readonly bool fullyLoaded;

    public Ou_SouhrnPage()
    {
        InitializeComponent();
        Title = Resources.PaOverview;

        // Tab lists are built once from the in-memory account. Later changes to it only reach the
        // totals, which LoadData recomputes.
        if (App.InMemory.OsobniUcet is not null)
        {
            if (App.InMemory.OsobniUcet.lecivePripravky is not null)
                lekarnyList.AddRange(App.InMemory.OsobniUcet.lecivePripravky.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.leky is not null)
                lekyList.AddRange(App.InMemory.OsobniUcet.leky.Select(i => new SummaryItemModel(i)));

            // The facilities tab merges hospital stays, ambulance transport and spa care into one
            // list.
            if (App.InMemory.OsobniUcet.hospitalizace is not null)
                zarizeniList.AddRange(App.InMemory.OsobniUcet.hospitalizace.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.ambulanceDoprava is not null)
                zarizeniList.AddRange(App.InMemory.OsobniUcet.ambulanceDoprava.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.lazne is not null)
                zarizeniList.AddRange(App.InMemory.OsobniUcet.lazne.Select(i => new SummaryItemModel(i)));
        }

        var year = DateTime.Now.Year;
        // Offers the current year and the three years before it.
        yearPicker.ItemsSource = new List<int> { year, year - 1, year - 2, year - 3 };
        yearPicker.SelectedItem = year;
        // The handlers are called directly so the year and month fields are set and the totals are
        // filled before the page appears. LoadData runs once per call, so twice while the page is
        // built.
        yearPicker_SelectedIndexChanged(yearPicker, new EventArgs());

        monthPicker.ItemsSource = MonthList;
        monthPicker.SelectedItem = MonthList[0];
        monthPicker_SelectedIndexChanged(monthPicker, new EventArgs());
        
        BindingContext = this;

        lblCelkemLekarskePripravky.Text = $"{Resources.SummaryPharmacy}:";
        lblCelkemLeky.Text = $"{Resources.SummaryDrugs}:";
        lblCelkemHospitalizace.Text = $"{Resources.SummaryHospitalization}:";
        lblCelkemAmbulance.Text = $"{Resources.SummaryAmbulance}:";
        lblCelkemLazne.Text = $"{Resources.SummarySpa}:";
        lblCelkemZahranici.Text = $"{Resources.SummaryForeign}:";
        lblCelkemDoplatky.Text = $"{Resources.SummarySurcharge}:";

        btnZarizeni.Text = Resources.SummaryMedicPlaces;
        btnLekarna.Text = Resources.SummaryPharmacies;
        btnLeky.Text = Resources.PaMedication;
        btnOdbornost.Text = Resources.SummaryExpertise;
        // Set only after every control is initialised.
        fullyLoaded = true;
        LoadZarizeni();
    }

    private void yearPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (ComboBoxEdit)sender;
        // The cast needs SelectedItem to be an int from the year list.
        year = (int)picker.SelectedItem;
        LoadData();
    }

    private void monthPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (ComboBoxEdit)sender;
        // The index is used as the month number, which relies on MonthList order. 0 turns off the
        // month filter.
        month = picker.SelectedIndex;
        LoadData();
    }

    private void LoadData()
    {
        // Each total keeps only records from the selected year, plus the selected month when month
        // is not 0. If OsobniUcet or a list is null, the label shows only the currency text. An
        // empty match sums to 0.
        lblCastkaCelkemLekarskePripravky.Text = $"{App.InMemory.OsobniUcet?.lecivePripravky?.Where(w => w.datumVydani.Year == year).WhereIf(month != 0, w => w.datumVydani.Month == month).Sum(s => s.castka)} {Resources.Currency}";
        lblCastkaCelkemLeky.Text = $"{App.InMemory.OsobniUcet?.leky?.Where(w => w.datumVydani.Year == year).WhereIf(month != 0, w => w.datumVydani.Month == month).Sum(s => s.castka)} {Resources.Currency}";
        // Hospital stays and spa care are dated by when care ended (peceDo). A stay that crosses a
        // month boundary counts in the month it ended.
        lblCastkaCelkemHospitalizace.Text = $"{App.InMemory.OsobniUcet?.hospitalizace?.Where(w => w.peceDo.Year == year).WhereIf(month != 0, w => w.peceDo.Month == month).Sum(s => s.castka)} {Resources.Currency}";
        lblCastkaCelkemAmbulance.Text = $"{App.InMemory.OsobniUcet?.ambulanceDoprava?.Where(w => w.peceDatum.Year == year).WhereIf(month != 0, w => w.peceDatum.Month == month).Sum(s => s.castka)} {Resources.Currency}";
        lblCastkaCelkemLazne.Text = $"{App.InMemory.OsobniUcet?.lazne?.Where(w => w.peceDo.Year == year).WhereIf(month != 0, w => w.peceDo.Month == month).Sum(s => s.castkaCelkem)} {Resources.Currency}";
        lblCastkaCelkemZahranici.Text = $"{App.InMemory.OsobniUcet?.peceZahranici?.Where(w => w.datum.Year == year).WhereIf(month != 0, w => w.datum.Month == month).Sum(s => s.castka)} {Resources.Currency}";
        // Surcharges are read from doplatekLek under zapocitatelneRPAPoplatky and summed by
        // castkaCelkem, not castka.
        lblCastkaCelkemDoplatky.Text = $"{App.InMemory.OsobniUcet?.zapocitatelneRPAPoplatky?.doplatekLek?.Where(w => w.datumVydani.Year == year).WhereIf(month != 0, w => w.datumVydani.Month == month).Sum(s => s.castkaCelkem)} {Resources.Currency}";

        // Only the Zarizeni branch also calls ChangeTabDesign here. The tab buttons call it
        // themselves after loading.
        switch (selectedTab)
        {
            case LayoutTab.Zarizeni:
                LoadZarizeni();
                ChangeTabDesign();
                break;
            case LayoutTab.Lekarna:
                LoadLekarny();
                break;
            case LayoutTab.Leky:
                LoadLeky();
                break;
            case LayoutTab.Odbornost:
                LoadOdbornost();
                break;
        }
    }

    private void BtnZarizeni_Clicked(object sender, EventArgs e)
    {
        selectedTab = LayoutTab.Zarizeni;
        LoadZarizeni();
        ChangeTabDesign();
    }

    private void BtnOdbornost_Clicked(object sender, EventArgs e)
    {
        selectedTab = LayoutTab.Odbornost;
        LoadOdbornost();
        ChangeTabDesign();
    }

    private void BtnLekarny_Clicked(object sender, EventArgs e)
    {
        selectedTab = LayoutTab.Lekarna;
        LoadLekarny();
        ChangeTabDesign();
    }

    private void BtnLeky_Clicked(object sender, EventArgs e)
    {
        selectedTab = LayoutTab.Leky;
        LoadLeky();
        ChangeTabDesign();
    }
}
