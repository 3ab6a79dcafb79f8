using LorvaVia.Properties;
using LorvaVia.View.ZdravotniDenik;

namespace LorvaVia.View;

/// <summary>
/// Health diary: one tab of events for each of the states current, done and refused; the toolbar
/// adds a new event.
/// </summary>
public class ZdravotniDenikPage : TabbedPage
{
    public ZdravotniDenikPage()
    {
        Title = Properties.Resources.HealthDiary;

        Children.Add(new Zd_ListPage(Const.EUdalostStav.Aktualni));
        Children.Add(new Zd_ListPage(Const.EUdalostStav.Absolvovane));
        Children.Add(new Zd_ListPage(Const.EUdalostStav.Odmitnute));

        ToolbarItem add_button = new ToolbarItem { StyleId = "btnAdd" };
        add_button.IconImageSource = "ico_plus.png";
        add_button.Clicked += btnAdd_Clicked;
        this.ToolbarItems.Add(add_button);
    }

    /// <summary>
    /// The new event opens modally; when it closes, the current tab appears again and reloads.
    /// </summary>
    private async void btnAdd_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushModalAsync(new NavigationPage(new Zd_DetailPage())
        {
            BarTextColor = Color.FromArgb("#ffffff"),
            BarBackground = new LinearGradientBrush()
            {
                GradientStops =
                {
                    new GradientStop { Color = Color.FromArgb("#8DC02C"), Offset = 0.0f },
                    new GradientStop { Color = Color.FromArgb("#016D37"), Offset = 1f },
                }
            },
        });
    }
}
