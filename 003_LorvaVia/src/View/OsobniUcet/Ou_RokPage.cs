/*
 * Reads the yearly records from the account already held in App.InMemory.OsobniUcet, so that
 * account must be loaded before this page opens.
 */
using LorvaVia.View.CustomElements;
using LorvaVia.ViewResources;

namespace LorvaVia.View.OsobniUcet;

/// <summary>
/// The yearly limits of the counted surcharges, newest year first.
/// </summary>
public class Ou_RokPage : ContentPage
{
    public Ou_RokPage()
    {
        Title = Properties.Resources.Year;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        // A null year list leaves the list empty, but OsobniUcet and its surcharge object must not
        // be null.
        var list = new FastScrollListView
        {
            ItemsSource = App.InMemory.OsobniUcet.zapocitatelneRPAPoplatky.rok?.OrderByDescending(x => x.rok).ToList(),
            HasUnevenRows = true,
            SelectionMode = ListViewSelectionMode.None
        };
        list.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        Content = list;
    }
}
