/*
 * Shows a spending summary for a chosen year, and optionally a month, using the records in
 * App.InMemory.OsobniUcet. The constructor copies those records into three SummaryItemModel lists,
 * fills the year and month pickers and calls their handlers. The handlers store year and month and
 * call LoadData, which writes per-category totals into the summary labels from the raw account
 * data and then reloads the selected tab. The tab buttons set selectedTab and call the same
 * loaders. Each loader rebuilds _readOnlyModels on the dispatcher and raises a change for
 * GetReadOnlyModels, which the ListView is bound to. Tapping a row pushes Ou_SouhrnListPage with
 * that group's records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Maui.Editors;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.Properties;
using Newtonsoft.Json;

namespace LorvaVia.View.OsobniUcet;

public partial class Ou_SouhrnPage : ContentPage
{
    /// <summary>
    /// Zarizeni is the first member, so it is the default value of selectedTab. The page therefore
    /// opens on the facilities tab without an assignment.
    /// </summary>
    private enum LayoutTab
    {
        Zarizeni,
        Lekarna,
        Odbornost,
        Leky
    }

    /// <summary>
    /// Returns a new copy on every read. _readOnlyModels is a plain List with no change
    /// notification, so the ListView only gets new rows when OnPropertyChanged makes its binding
    /// read this property again.
    /// </summary>
    public IEnumerable<ReadOnlyModel> GetReadOnlyModels => _readOnlyModels.ToList();

    /// <summary>
    /// The list index matches the month number: index 0 is the whole-year entry and indexes 1 to 12
    /// are January to December. monthPicker_SelectedIndexChanged depends on this order.
    /// </summary>
    private readonly List<string> MonthList =
    [
        Properties.Resources.AllYear,
        Properties.Resources.January,
        Properties.Resources.February,
        Properties.Resources.March,
        Properties.Resources.April,
        Properties.Resources.May,
        Properties.Resources.June,
        Properties.Resources.July,
        Properties.Resources.August,
        Properties.Resources.September,
        Properties.Resources.October,
        Properties.Resources.November,
        Properties.Resources.December
    ];

    /// <summary>
    /// Filled once in the constructor from lecivePripravky and grouped by the Lekarna and Leky
    /// tabs.
    /// </summary>
    private readonly List<SummaryItemModel> lekarnyList = [];
    private readonly List<SummaryItemModel> lekyList = [];
    /// <summary>
    /// Merges hospitalizace, ambulanceDoprava and lazne into one list, which the Zarizeni and
    /// Odbornost tabs group by facility or by specialty.
    /// </summary>
    private readonly List<SummaryItemModel> zarizeniList = [];

    /// <summary>
    /// Cleared and refilled by whichever loader ran last, so it holds the rows of one tab at a
    /// time.
    /// </summary>
    private List<ReadOnlyModel> _readOnlyModels = new();

    private LayoutTab selectedTab;
    /// <summary>
    /// Ranges from 0 to 12, where 0 means the whole year and turns off the month filter.
    /// </summary>
    private int month;
    private int year;
    /// <summary>
    /// Stays false while the constructor runs the picker handlers. LoadZarizeni checks it so it
    /// does not build the list before the labels and buttons are set up.
    /// </summary>
    private readonly bool fullyLoaded;

    public Ou_SouhrnPage()
    {
        InitializeComponent();
        Title = Properties.Resources.PaOverview;

        // Without a loaded account the three lists stay empty. Every tab then shows no rows, and
        // the totals print only the currency text.
        if (App.InMemory.OsobniUcet is not null)
        {
            if (App.InMemory.OsobniUcet.lecivePripravky is not null)
                lekarnyList.AddRange(App.InMemory.OsobniUcet.lecivePripravky.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.leky is not null)
                lekyList.AddRange(App.InMemory.OsobniUcet.leky.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.hospitalizace is not null)
                zarizeniList.AddRange(App.InMemory.OsobniUcet.hospitalizace.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.ambulanceDoprava is not null)
                zarizeniList.AddRange(App.InMemory.OsobniUcet.ambulanceDoprava.Select(i => new SummaryItemModel(i)));

            if (App.InMemory.OsobniUcet.lazne is not null)
                zarizeniList.AddRange(App.InMemory.OsobniUcet.lazne.Select(i => new SummaryItemModel(i)));
        }

        // The years run newest first. For example, if the current year is 2024 the list is 2024,
        // 2023, 2022, 2021.
        var currentYear = DateTime.Now.Year;
        yearPicker.ItemsSource = new List<int> { currentYear, currentYear - 1, currentYear - 2, currentYear - 3 };
        yearPicker.SelectedItem = currentYear;
        // Called directly so year is set before the month is. At this point month is still 0, so
        // LoadData totals the whole year.
        yearPicker_SelectedIndexChanged(yearPicker, new EventArgs());

        monthPicker.ItemsSource = MonthList;
        monthPicker.SelectedItem = MonthList[0];
        monthPicker_SelectedIndexChanged(monthPicker, new EventArgs());
        
        // Set after the pickers are filled so that the ListView binding to GetReadOnlyModels
        // resolves against this page.
        BindingContext = this;

        lblCelkemLekarskePripravky.Text = $"{Properties.Resources.SummaryPharmacy}:";
        lblCelkemLeky.Text = $"{Properties.Resources.SummaryDrugs}:";
        lblCelkemHospitalizace.Text = $"{Properties.Resources.SummaryHospitalization}:";
        lblCelkemAmbulance.Text = $"{Properties.Resources.SummaryAmbulance}:";
        lblCelkemLazne.Text = $"{Properties.Resources.SummarySpa}:";
        lblCelkemZahranici.Text = $"{Properties.Resources.SummaryForeign}:";
        lblCelkemDoplatky.Text = $"{Properties.Resources.SummarySurcharge}:";

        btnZarizeni.Text = Properties.Resources.SummaryMedicPlaces;
        btnLekarna.Text = Properties.Resources.SummaryPharmacies;
        btnLeky.Text = Properties.Resources.PaMedication;
        btnOdbornost.Text = Properties.Resources.SummaryExpertise;
        // Set only once every control has its text. The LoadZarizeni call that follows is the
        // first one that actually fills the list.
        fullyLoaded = true;
        LoadZarizeni();
    }

    private void yearPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (ComboBoxEdit)sender;
        // SelectedItem holds a boxed int taken from the year list, so the direct unboxing cast
        // matches.
        year = (int)picker.SelectedItem;
        LoadData();
    }

    private void monthPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        var picker = (ComboBoxEdit)sender;
        // SelectedIndex is used as the month number: index 0 (the whole-year entry) gives 0, and
        // index 3 gives March.
        month = picker.SelectedIndex;
        LoadData();
    }

    /// <summary>
    /// Sums each category for the selected year and month and appends the currency text. If the
    /// account or a collection is null, the interpolation prints an empty value. If no record
    /// matches, Sum prints 0.
    /// </summary>
    private void LoadData()
    {
        // The month predicate is passed to WhereIf with month != 0 as its condition. Each category
        // filters on its own date field: datumVydani here, peceDo for hospitalizace and lazne,
        // peceDatum for ambulanceDoprava, and datum for peceZahranici.
        lblCastkaCelkemLekarskePripravky.Text = $"{App.InMemory.OsobniUcet?.lecivePripravky?.Where(w => w.datumVydani.Year == year).WhereIf(month != 0, w => w.datumVydani.Month == month).Sum(s => s.castka)} {Properties.Resources.Currency}";
        lblCastkaCelkemLeky.Text = $"{App.InMemory.OsobniUcet?.leky?.Where(w => w.datumVydani.Year == year).WhereIf(month != 0, w => w.datumVydani.Month == month).Sum(s => s.castka)} {Properties.Resources.Currency}";
        lblCastkaCelkemHospitalizace.Text = $"{App.InMemory.OsobniUcet?.hospitalizace?.Where(w => w.peceDo.Year == year).WhereIf(month != 0, w => w.peceDo.Month == month).Sum(s => s.castka)} {Properties.Resources.Currency}";
        lblCastkaCelkemAmbulance.Text = $"{App.InMemory.OsobniUcet?.ambulanceDoprava?.Where(w => w.peceDatum.Year == year).WhereIf(month != 0, w => w.peceDatum.Month == month).Sum(s => s.castka)} {Properties.Resources.Currency}";
        // Spa records sum castkaCelkem instead of castka.
        lblCastkaCelkemLazne.Text = $"{App.InMemory.OsobniUcet?.lazne?.Where(w => w.peceDo.Year == year).WhereIf(month != 0, w => w.peceDo.Month == month).Sum(s => s.castkaCelkem)} {Properties.Resources.Currency}";
        lblCastkaCelkemZahranici.Text = $"{App.InMemory.OsobniUcet?.peceZahranici?.Where(w => w.datum.Year == year).WhereIf(month != 0, w => w.datum.Month == month).Sum(s => s.castka)} {Properties.Resources.Currency}";
        lblCastkaCelkemDoplatky.Text = $"{App.InMemory.OsobniUcet?.zapocitatelneRPAPoplatky?.doplatekLek?.Where(w => w.datumVydani.Year == year).WhereIf(month != 0, w => w.datumVydani.Month == month).Sum(s => s.castkaCelkem)} {Properties.Resources.Currency}";

        // Rebuilds the open tab so it matches the new year or month. Only the Zarizeni branch also
        // recolors the buttons.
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

    /// <summary>
    /// Each tab handler sets selectedTab first, because the loader fills rows for that tab and
    /// ChangeTabDesign and Handle_ItemTapped read selectedTab later.
    /// </summary>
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

    /// <summary>
    /// Groups care-facility records for the chosen year, and month when one is set, into one row
    /// per facility with its summed amount. The loaders run in turn on the UI thread, so the rows
    /// of one tab never mix with another's.
    /// </summary>
    private void LoadZarizeni()
    {
        // Only this loader needs the guard: selectedTab is Zarizeni throughout construction, so it
        // is the only loader that LoadData can reach before fullyLoaded is set.
        if (!fullyLoaded)
            return;

        Dispatcher.Dispatch(() =>
        {
            // year and month are read when the queued action runs, not when Dispatch is called, so
            // the most recent picker values win.
            var grouping = zarizeniList.Where(w => w.PeceDatum.Year == year)
                                       .WhereIf(month != 0, w => w.PeceDatum.Month == month)
                                       .GroupBy(g => g.NazevZarizeni)
                                       .OrderBy(o => o.Key)
                                       .Select(s => s.ToList())
                                       .ToList();

            _readOnlyModels.Clear();

            foreach (var item in grouping)
            {
                // GroupBy never produces an empty group, so item[0] always exists and gives the
                // group's shared name.
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = item[0].NazevZarizeni,
                    Detail = $"{item.Sum(s => s.Castka)} {LorvaVia.Properties.Resources.Currency}",
                    IsEnabled = true
                });
            }

            // Tells the binding to read the new copy of the rows.
            OnPropertyChanged(nameof(GetReadOnlyModels));

        });
    }

    /// <summary>
    /// Works like LoadZarizeni, but on pharmacy records grouped by the facility name. Tapping one
    /// of these rows opens that pharmacy's records.
    /// </summary>
    private void LoadLekarny()
    {
        Dispatcher.Dispatch(() =>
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

        });
    }
    /// <summary>
    /// Groups the pharmacy records by NazevLP, one row per product name with its summed amount. The
    /// tap handler has no case for this tab, so a tap only clears the selection.
    /// </summary>
    private void LoadLeky()
    {
        Dispatcher.Dispatch(() =>
        {
            // Contains is an ordinal, case-sensitive match, so any name containing "kompenzace" in
            // exactly that case is left out of every row.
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

        });
    }

    /// <summary>
    /// Groups care records by specialty. The tap handler opens no list for this tab.
    /// </summary>
    private void LoadOdbornost()
    {
        Dispatcher.Dispatch(() =>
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
                // Unlike the other loaders, this one does not set IsEnabled, so Handle_ItemTapped
                // sees whatever value ReadOnlyModel(false) gives.
                _readOnlyModels.Add(new ReadOnlyModel(false)
                {
                    Title = item[0].NazevOdbornosti,
                    Detail = $"{item.Sum(s => s.Castka)} {LorvaVia.Properties.Resources.Currency}"
                });
            }

            OnPropertyChanged(nameof(GetReadOnlyModels));
        });
    }

    /// <summary>
    /// Gives the selected tab's button the fixed active color and the other three the
    /// InActiveTabColor resource. Setting TextColor directly replaces the DarkGreenColor dynamic
    /// resource that InitializeComponent attached.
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
    /// Ignores taps on disabled rows and clears the highlight. For the facility and pharmacy tabs
    /// it pushes a list page with the same year and month filter, narrowed to records whose
    /// NazevZarizeni equals the tapped title.
    /// </summary>
    private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is null)
            return;

        var item = e.Item as ReadOnlyModel;

        if (!item.IsEnabled)
        {
            ((ListView)sender).SelectedItem = null;
            return;
        }

        switch (selectedTab)
        {
            case LayoutTab.Zarizeni:

                // The second argument is false for facility records and true for pharmacy records.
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

    #region Globální proměnné masky

    // Pole s řetězci pro aktuální masky
    string[] monthKeys = { "Masks_F_Hospitalization_Month", "Masks_F_Ambulances_Month", "Masks_F_Medical_Month", "Masks_F_Medicines_Month", "Masks_F_Spa_Month", "Masks_F_Outpatient_Spa_Month", "Masks_F_Abroad_Month", "Masks_F_ReceiptPayment_Month" };
    /// <summary>
    /// Each entry matches the monthKeys entry at the same index, with the _Year suffix in place of
    /// _Month.
    /// </summary>
    string[] yearKeys = { "Masks_F_Hospitalization_Year", "Masks_F_Ambulances_Year", "Masks_F_Medical_Year", "Masks_F_Medicines_Year", "Masks_F_Spa_Year", "Masks_F_Outpatient_Spa_Year", "Masks_F_Abroad_Year", "Masks_F_ReceiptPayment_Year" };

    #endregion Globální proměnné masky

    #region Prvky stránky

    /// <summary>
    /// Created in InitializeComponent rather than from markup, so they are null until it runs. The
    /// constructor calls it first for that reason.
    /// </summary>
    private ComboBoxEdit monthPicker;
    private ComboBoxEdit yearPicker;
    private Label lblCelkemHospitalizace;
    private Label lblCastkaCelkemHospitalizace;
    private Label lblCelkemAmbulance;
    private Label lblCastkaCelkemAmbulance;
    private Label lblCelkemLekarskePripravky;
    private Label lblCastkaCelkemLekarskePripravky;
    private Label lblCelkemLeky;
    private Label lblCastkaCelkemLeky;
    private Label lblCelkemLazne;
    private Label lblCastkaCelkemLazne;
    private Label lblCelkemZahranici;
    private Label lblCastkaCelkemZahranici;
    private Label lblCelkemDoplatky;
    private Label lblCastkaCelkemDoplatky;
    private Grid StkZarizeni;
    private DevExpress.Maui.Controls.SimpleButton btnZarizeni;
    private Grid StkLekarna;
    private DevExpress.Maui.Controls.SimpleButton btnLekarna;
    private Grid StkLeky;
    private DevExpress.Maui.Controls.SimpleButton btnLeky;
    private Grid StkOdbornost;
    private DevExpress.Maui.Controls.SimpleButton btnOdbornost;
    private StackLayout StkTabZarizeni;
    private ListView zarizeniListView;

    #endregion Prvky stránky

    #region Rozvržení stránky

    /// <summary>
    /// Builds the page in code from four grid rows: the pickers, a summary panel with a star weight
    /// of 1.35, the tab strip, and the ListView filling the rest. Styles and colors come by key
    /// from the merged MainStyles dictionary through dynamic resources.
    /// </summary>
    private void InitializeComponent()
    {
        Resources = new ResourceDictionary();
        Resources.MergedDictionaries.Add(new ViewResources.MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        Grid grdHlavni = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        grdHlavni.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grdHlavni.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.35, GridUnitType.Star) });
        grdHlavni.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grdHlavni.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        grdHlavni.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        // Výběr měsíce a roku
        StackLayout stkVyber = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        Grid.SetColumn(stkVyber, 0);
        Grid.SetRow(stkVyber, 0);

        monthPicker = new ComboBoxEdit { HorizontalOptions = LayoutOptions.FillAndExpand };
        monthPicker.SelectionChanged += monthPicker_SelectedIndexChanged;
        monthPicker.SetDynamicResource(VisualElement.StyleProperty, "ComboBoxEditStyle");
        monthPicker.Margin = new Thickness(0, 0, 5, 0);
        stkVyber.Children.Add(monthPicker);

        yearPicker = new ComboBoxEdit { HorizontalOptions = LayoutOptions.FillAndExpand };
        yearPicker.SelectionChanged += yearPicker_SelectedIndexChanged;
        yearPicker.SetDynamicResource(VisualElement.StyleProperty, "ComboBoxEditStyle");
        stkVyber.Children.Add(yearPicker);

        grdHlavni.Children.Add(stkVyber);

        // Souhrn podle kategorií
        StackLayout stkSouhrn = new StackLayout();
        Grid.SetColumn(stkSouhrn, 0);
        Grid.SetRow(stkSouhrn, 1);

        lblCelkemHospitalizace = new Label();
        lblCastkaCelkemHospitalizace = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemHospitalizace, lblCastkaCelkemHospitalizace));

        lblCelkemAmbulance = new Label();
        lblCastkaCelkemAmbulance = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemAmbulance, lblCastkaCelkemAmbulance));

        lblCelkemLekarskePripravky = new Label();
        lblCastkaCelkemLekarskePripravky = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemLekarskePripravky, lblCastkaCelkemLekarskePripravky));

        lblCelkemLeky = new Label();
        lblCastkaCelkemLeky = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemLeky, lblCastkaCelkemLeky));

        lblCelkemLazne = new Label();
        lblCastkaCelkemLazne = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemLazne, lblCastkaCelkemLazne));

        lblCelkemZahranici = new Label();
        lblCastkaCelkemZahranici = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemZahranici, lblCastkaCelkemZahranici));

        lblCelkemDoplatky = new Label();
        lblCastkaCelkemDoplatky = new Label();
        stkSouhrn.Children.Add(VytvorRadekSouhrnu(lblCelkemDoplatky, lblCastkaCelkemDoplatky));

        grdHlavni.Children.Add(stkSouhrn);

        // Záložky
        Grid grdZalozky = new Grid { HeightRequest = 30 };
        grdZalozky.RowDefinitions.Add(new RowDefinition(GridLength.Star));
        grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        grdZalozky.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        Grid.SetColumn(grdZalozky, 0);
        Grid.SetRow(grdZalozky, 2);

        StkZarizeni = new Grid();
        Grid.SetColumn(StkZarizeni, 0);
        Grid.SetRow(StkZarizeni, 0);
        btnZarizeni = new DevExpress.Maui.Controls.SimpleButton();
        btnZarizeni.Clicked += BtnZarizeni_Clicked;
        btnZarizeni.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
        btnZarizeni.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
        StkZarizeni.Children.Add(btnZarizeni);
        grdZalozky.Children.Add(StkZarizeni);

        StkLekarna = new Grid();
        Grid.SetColumn(StkLekarna, 1);
        Grid.SetRow(StkLekarna, 0);
        StkLekarna.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
        btnLekarna = new DevExpress.Maui.Controls.SimpleButton();
        btnLekarna.Clicked += BtnLekarny_Clicked;
        btnLekarna.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
        btnLekarna.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
        StkLekarna.Children.Add(btnLekarna);
        grdZalozky.Children.Add(StkLekarna);

        StkLeky = new Grid();
        Grid.SetColumn(StkLeky, 2);
        Grid.SetRow(StkLeky, 0);
        StkLeky.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
        btnLeky = new DevExpress.Maui.Controls.SimpleButton();
        btnLeky.Clicked += BtnLeky_Clicked;
        btnLeky.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
        btnLeky.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
        StkLeky.Children.Add(btnLeky);
        grdZalozky.Children.Add(StkLeky);

        StkOdbornost = new Grid();
        Grid.SetColumn(StkOdbornost, 3);
        Grid.SetRow(StkOdbornost, 0);
        StkOdbornost.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
        btnOdbornost = new DevExpress.Maui.Controls.SimpleButton { Margin = new Thickness(0, 0, 15, 0) };
        btnOdbornost.Clicked += BtnOdbornost_Clicked;
        btnOdbornost.SetDynamicResource(VisualElement.StyleProperty, "buttonTabStyle");
        btnOdbornost.SetDynamicResource(DevExpress.Maui.Controls.SimpleButton.TextColorProperty, "DarkGreenColor");
        StkOdbornost.Children.Add(btnOdbornost);
        grdZalozky.Children.Add(StkOdbornost);

        grdHlavni.Children.Add(grdZalozky);

        // Seznam
        StkTabZarizeni = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        Grid.SetColumn(StkTabZarizeni, 0);
        Grid.SetRow(StkTabZarizeni, 3);

        zarizeniListView = new ListView();
        zarizeniListView.ItemTapped += Handle_ItemTapped;
        zarizeniListView.SetDynamicResource(ListView.ItemTemplateProperty, "DetailDataTemplate");
        zarizeniListView.SetBinding(ListView.ItemsSourceProperty, new Binding("GetReadOnlyModels"));
        zarizeniListView.SetDynamicResource(VisualElement.StyleProperty, "ListViewStyle");
        StkTabZarizeni.Children.Add(zarizeniListView);

        grdHlavni.Children.Add(StkTabZarizeni);

        Content = grdHlavni;
    }

    /// <summary>
    /// Builds one summary row from a caption label and an amount label. The caller keeps both
    /// labels in fields so LoadData and the constructor can set their text later.
    /// </summary>
    private static StackLayout VytvorRadekSouhrnu(Label lblPopis, Label lblCastka)
    {
        StackLayout stkRadek = new StackLayout();
        stkRadek.SetDynamicResource(VisualElement.StyleProperty, "stkLabelStyle");
        lblPopis.SetDynamicResource(VisualElement.StyleProperty, "labelInfoStyle");
        stkRadek.Children.Add(lblPopis);
        lblCastka.SetDynamicResource(VisualElement.StyleProperty, "labelSumStyle");
        stkRadek.Children.Add(lblCastka);
        return stkRadek;
    }

    #endregion Rozvržení stránky
}
