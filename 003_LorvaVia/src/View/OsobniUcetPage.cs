/*
 * Fetches the account from the web service each time the page is built and caches it in
 * App.InMemory for the category pages. It then builds one row per category. Each row's title is
 * also the key of a dictionary of page factories, so the matching page is created only on a tap. A
 * row counts as empty when its collection is null or has no items; the overview row always counts
 * as filled.
 */
using LorvaVia.Model;
using LorvaVia.View.Base;
using LorvaVia.View.CustomElements;
using LorvaVia.View.OsobniUcet;
using LorvaVia.ViewResources;

namespace LorvaVia.View;

/// <summary>
/// The personal account: loads the account of the current person for the current year and the
/// three before it (the years the overview offers) into App.InMemory.OsobniUcet, then lists the
/// overview and each category. A category without records is disabled.
/// </summary>
public class OsobniUcetPage : LoadingPage
{
    private readonly FastScrollListView categoryListView;
    /// <summary>
    /// Keyed by row title, so titles must be distinct or a later row's factory replaces an earlier
    /// one.
    /// </summary>
    private readonly Dictionary<string, Func<Page>> categoryPages = new();

    public OsobniUcetPage()
    {
        Title = Properties.Resources.PersonalAccount;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        categoryListView = new FastScrollListView();
        categoryListView.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        categoryListView.ItemTapped += Handle_ItemTapped;
        Content = categoryListView;

        // The overlay stays up until LoadData has listed the categories.
        ShowLoadingOverlay();
        LoadData();
    }

    private async void LoadData()
    {
        var now = DateTime.Now;
        // In year Y the range runs from 1 January of Y−3 up to the current moment.
        var ucet = await new WebService.WebService().WsOsobniUcet(App.Users.Current.userId, new DateTime(now.Year - 3, 1, 1), now);
        App.InMemory.OsobniUcet = ucet;
        var rpa = ucet.zapocitatelneRPAPoplatky;

        var rows = new List<ReadOnlyModel>();
        // A null collection makes ?.Count > 0 false, so that category counts as having no records.
        void AddRow(string title, bool hasRecords, Func<Page> page)
        {
            rows.Add(new ReadOnlyModel(title, !hasRecords));
            categoryPages[title] = page;
        }

        AddRow(Properties.Resources.PaOverview, true, () => new Ou_SouhrnPage());
        AddRow(Properties.Resources.Hospitalization, ucet.hospitalizace?.Count > 0, () => new Ou_HospitalizacePage());
        AddRow(Properties.Resources.AmbulanceTransport, ucet.ambulanceDoprava?.Count > 0, () => new Ou_AmbulancePage());
        AddRow(Properties.Resources.MedicinalProducts, ucet.lecivePripravky?.Count > 0, () => new Ou_LecivePripravkyPage());
        AddRow(Properties.Resources.PaMedication, ucet.leky?.Count > 0, () => new Ou_LekyPage());
        AddRow(Properties.Resources.Spa, ucet.lazne?.Count > 0, () => new Ou_LaznePage());
        AddRow(Properties.Resources.CareAbroad, ucet.peceZahranici?.Count > 0, () => new Ou_PeceVZahraniciPage());
        AddRow(Properties.Resources.Refundance, ucet.refundace?.Count > 0, () => new Ou_RefundacePage());
        AddRow(Properties.Resources.Capital, ucet.kapitace?.Count > 0, () => new Ou_KapitacePage());
        // Counts as filled when any of the three surcharge lists has records; a null rpa counts as
        // none.
        AddRow(Properties.Resources.RecommendedRpAppendices,
            rpa?.rok?.Count > 0 || rpa?.doplatekLek?.Count > 0 || rpa?.zapocitatelnyRP?.Count > 0, () => new Ou_ZapocitaneRpDoplatkyPage());

        categoryListView.ItemsSource = rows;
        HideLoadingOverlay();
    }

    private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        ((ListView)sender).SelectedItem = null;

        // A category without records opens nothing.
        if (e.Item is not ReadOnlyModel { IsEnabled: true } item)
            return;

        // The factory runs on each tap, so every visit gets a new page.
        await Navigation.PushAsync(categoryPages[item.Title]());
    }
}
