using LorvaVia.Model;
using LorvaVia.ViewResources;

namespace LorvaVia.View.Details;

/// <summary>
/// Detail of one record: its fields as title and value rows. A read-only page lets no row be
/// selected.
/// </summary>
public class DetailPage : ContentPage
{
    public DetailPage(string title, List<ReadOnlyModel> rows, bool readOnly = false)
    {
        Title = title;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        var list = new ListView
        {
            ItemsSource = rows,
            HasUnevenRows = true,
            SelectionMode = readOnly ? ListViewSelectionMode.None : ListViewSelectionMode.Single
        };
        list.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        Content = list;
    }
}
