/*
 * Fills a menu list with the visible page models from App, both when the page is built and
 * whenever UpdateMenuItems runs after App refreshes its models.
 */
using System.Linq;
using Microsoft.Maui.Controls;

namespace LorvaVia.View;

public partial class MenuPage : ContentPage
{
    public Microsoft.Maui.Controls.ListView ListView
    {
        get { return menuListView; }
    }

    public MenuPage()
    {
        InitializeComponent();

        menuListView.ItemsSource = App.GetPageModelsList().Where(x => x.Visible).ToList();
    }

    public void UpdateMenuItems()
    {
        App.UpdatePageModels();

        var pageModelsList = App.GetPageModelsList();

        // Assigning a freshly filtered list replaces the whole item source, so hidden models drop
        // out of the menu.
        menuListView.ItemsSource = pageModelsList.Where(x => x.Visible).ToList();
    }
}
