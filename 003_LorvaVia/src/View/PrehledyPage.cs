/*
 * Three lists share one grid, each fed by its own web service call and cached in App.InMemory. The
 * insurance periods load when the page opens, the payments reload on each press for the chosen
 * dates, and the statement reloads for the chosen year. Tapping a row builds detail rows for it
 * and pushes a DetailPage titled by the row; a row without detail opens nothing. The selection is
 * cleared after every tap.
 */
using LorvaVia.CustomRenderers;
using LorvaVia.Extensions;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.Responses;
using LorvaVia.View.CustomElements;
using LorvaVia.View.Details;
using LorvaVia.ViewResources;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.View;

/// <summary>
/// The person's overviews: the insurance periods (loaded once per person), the payments of a
/// chosen date range and the self-employed statement of a chosen year. Each row opens its detail.
/// </summary>
public class PrehledyPage : ContentPage
{
    /// <summary>
    /// All three lists get the detail style and uneven row heights from CreateList.
    /// </summary>
    readonly FastScrollListView lstPojistneDoby = CreateList();
    readonly FastScrollListView lstPlatby = CreateList();
    readonly FastScrollListView lstVyuctovani = CreateList();
    /// <summary>
    /// The default range runs from 1 January of last year to today.
    /// </summary>
    readonly CustomDatePicker dateFrom = new() { StyleId = "dateFrom", Date = new DateTime(DateTime.Today.Year - 1, 1, 1) };
    readonly CustomDatePicker dateTo = new() { StyleId = "dateTo", Date = DateTime.Today };
    /// <summary>
    /// Holds the ten years before the current one, newest first: in 2024 the items are 2023 down to
    /// 2014, and index 0 selects the newest.
    /// </summary>
    readonly CustomPicker pickerYear = new()
    {
        StyleId = "pickerYear",
        Title = Res.Year,
        ItemsSource = Enumerable.Range(1, 10).Select(i => DateTime.Today.Year - i).ToList(),
        SelectedIndex = 0
    };

    public PrehledyPage()
    {
        Title = Res.Reviews;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        var btnPlatby = new DevExpress.Maui.Controls.SimpleButton { StyleId = "btnPlatby", Text = Res.Find };
        btnPlatby.Clicked += btnPlatby_Clicked;
        var btnVyuctovani = new DevExpress.Maui.Controls.SimpleButton { StyleId = "btnVyuctovani", Text = Res.Find };
        btnVyuctovani.Clicked += btnVyuctovani_Clicked;

        // Each handler passes null for an item of another type, and OpenDetail treats null as
        // nothing to open.
        lstPojistneDoby.ItemTapped += (s, e) => OpenDetail(s, e, e.Item is PojistnaDoba doba ? CreatePojistnaDobaList(doba) : null);
        lstPlatby.ItemTapped += (s, e) => OpenDetail(s, e, e.Item is Uhrady uhrada
            ? [new(Res.Date, uhrada.datumPlatby.ToString("dd.MM.yyyy")), new(Res.Amount, uhrada.castka.ToCzCurrency())]
            : null);
        // The statement detail comes from the cached VyuctovaniOSVC rather than from the tapped
        // row, with the row's Detail used as the note.
        lstVyuctovani.ItemTapped += (s, e) => OpenDetail(s, e, CreateVyuctovaniList(App.InMemory.VyuctovaniOSVC, (e.Item as ReadOnlyModel)?.Detail));

        // The rows are periods, date filter, payments, year filter and statement. The two Star
        // rows split the remaining height between the periods and payments lists.
        var grid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(new(GridLength.Star), new(GridLength.Auto), new(GridLength.Star), new(GridLength.Auto), new(GridLength.Auto)),
            ColumnDefinitions = new ColumnDefinitionCollection(new(GridLength.Star), new(GridLength.Star), new(GridLength.Auto)),
            Margin = new Thickness(5, 5, 5, 0)
        };
        grid.Add(lstPojistneDoby, 0, 0);
        Grid.SetColumnSpan(lstPojistneDoby, 3);
        grid.Add(dateFrom, 0, 1);
        grid.Add(dateTo, 1, 1);
        grid.Add(btnPlatby, 2, 1);
        grid.Add(lstPlatby, 0, 2);
        Grid.SetColumnSpan(lstPlatby, 3);
        grid.Add(pickerYear, 0, 3);
        Grid.SetColumnSpan(pickerYear, 2);
        grid.Add(btnVyuctovani, 2, 3);
        grid.Add(lstVyuctovani, 0, 4);
        Grid.SetColumnSpan(lstVyuctovani, 3);
        Content = grid;

        // Dispatched so that the service call starts after construction.
        Dispatcher.Dispatch(LoadPojistneDoby);
    }

    static FastScrollListView CreateList()
    {
        var list = new FastScrollListView { HasUnevenRows = true };
        list.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        return list;
    }

    /// <summary>The insurance periods come from the service once per person (Exists.IsPrehledy).</summary>
    private async void LoadPojistneDoby()
    {
        // While the flag is set, the cached list is reused without a call.
        if (!App.Users.Current.Exists.IsPrehledy)
        {
            var result = await new WebService.WebService().WsPrehledPojistnychDob(App.Users.Current.userId);
            // A failed call leaves the list as it was and the flag unset, so the next visit tries
            // again.
            if (result.resultCode != ErrorCode.Ok)
                return;

            App.InMemory.PojistneDobyList = result.pojistnaDoba ?? new();
            App.Users.Current.Exists.IsPrehledy = true;
        }
        lstPojistneDoby.ItemsSource = App.InMemory.PojistneDobyList;
    }

    private async void btnPlatby_Clicked(object sender, EventArgs e)
    {
        var result = await new WebService.WebService().WsPrehledPlateb(App.Users.Current.userId, dateFrom.Date, dateTo.Date);
        // A failed call shows an empty list instead of the previous result.
        App.InMemory.PrehledPlatebList = result.resultCode == ErrorCode.Ok ? result.uhrady ?? new() : new();
        lstPlatby.ItemsSource = App.InMemory.PrehledPlatebList;
    }

    private async void btnVyuctovani_Clicked(object sender, EventArgs e)
    {
        // Nothing is loaded when SelectedItem is not an int.
        if (pickerYear.SelectedItem is not int rok)
            return;

        var result = await new WebService.WebService().WsVyuctovani(App.Users.Current.userId, rok);
        // On failure the cached statement becomes null and the list is cleared, so a tap cannot
        // show an older year's figures.
        App.InMemory.VyuctovaniOSVC = result.resultCode == ErrorCode.Ok ? result.prehled : null;
        lstVyuctovani.ItemsSource = App.InMemory.VyuctovaniOSVC == null
            ? null
            : new List<ReadOnlyModel> { new($"{Res.Year} {rok}", result.poznamka) };
    }

    private async void OpenDetail(object sender, ItemTappedEventArgs e, List<ReadOnlyModel> rows)
    {
        if (rows != null)
        {
            // The title comes from the tapped item's IReadOnlyModel.GetTitle, so the items of
            // every list must implement it.
            await Navigation.PushAsync(new DetailPage(((Model.Interfaces.IReadOnlyModel)e.Item).GetTitle, rows));
        }
        ((ListView)sender).SelectedItem = null;
    }

    private static List<ReadOnlyModel> CreatePojistnaDobaList(PojistnaDoba doba)
    {
        var list = new List<ReadOnlyModel>
        {
            new(Res.Type, doba.druhPojisteni),
            new(Res.DateFrom, doba.datumVstupu.ToString("dd.MM.yyyy")),
            new(Res.DateTo, doba.datumVystupu?.ToString("dd.MM.yyyy") ?? ""),
        };
        // Employer rows are added only when the period has an employer.
        if (doba.zamestnavatel != null)
        {
            list.Add(new(Res.Name, doba.zamestnavatel.nazev));
            list.Add(new(Res.CRN, doba.zamestnavatel.identifikacniCislo));
        }
        return list;
    }

    /// <summary>The statement's figures, amounts in CZK; the figures the statement leaves out are skipped.</summary>
    private static List<ReadOnlyModel> CreateVyuctovaniList(Prehled prehled, string poznamka)
    {
        // Returns null when no statement is cached, so the tap opens nothing.
        if (prehled == null)
            return null;

        var list = new List<ReadOnlyModel>
        {
            new(Res.Type, prehled.typZaznamu),
            new(Res.Date, prehled.datumZmeny.ToString("dd.MM.yyyy")),
        };
        // Each figure is written as CZK currency text and only when it has a value. The labels are
        // fixed Czech text, not resources.
        foreach (var (title, amount) in new (string, double?)[]
        {
            ("Příjmy", prehled.prijmy),
            ("Výdaje", prehled.vydaje),
            ("Vyměřovací základ zaměstnance", prehled.vymerovaciZakladZamestnance),
            ("Vyměřovací základ OSVČ", prehled.vymerovaciZakladOSVC),
            ("Přesah maximálního vyměřovacího základu", prehled.presahMaximalnihoVymerZakladu),
            ("Vyměřovací základ", prehled.vymerovaciZaklad),
            ("Vyměřovací základ zdravotní pojišťovny", prehled.vymerovaciZakladZdravotniPojistovny),
            ("Uhrazeno", prehled.uhrazeno),
            ("Roční pojistné", prehled.rocniPojistne),
            ("Rozdíl ročního pojistného a úhrad", prehled.rozdilRocniPojistneUhrazeno),
            ("Předpis penále", prehled.predpisPenale),
            ("Uhrazené penále", prehled.uhrazenoPenale),
            ("Rozdíl penále", prehled.rozdilPenalePredpisUhrazeno),
            ("Nová záloha", prehled.novaZaloha),
        })
        {
            if (amount.HasValue)
                list.Add(new(title, amount.Value.ToCzCurrency()));
        }
        if (prehled.platnaOd.HasValue)
            list.Add(new("Záloha platná od", prehled.platnaOd.Value.ToString("dd.MM.yyyy")));
        // The note row is always last, even when the note is null.
        list.Add(new(Res.Note, poznamka));
        return list;
    }
}
