using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace LorvaVia.View;

public partial class ZakladniUdajePage : View.Base.LoadingPage
{
    private sealed partial class hp
    {
        internal object LoadDataTemplate()
        {
            var label = new Label
            {
                Margin = new Thickness(5.0, 0.0),
                FontFamily = "PoppinsSemiBold",
                FontSize = 15.0,
                VerticalOptions = LayoutOptions.Center,
            };
            // "." binds the row item itself, so each item's string form is shown.
            label.SetBinding(Label.TextProperty, ".");
            // Dynamic, so the colour follows theme switches while rows are visible.
            label.SetDynamicResource(Label.TextColorProperty, "GrayInfoSubText");

            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                },
            };
            grid.Children.Add(label);

            return new ViewCell
            {
                View = grid,
            };
        }
    }
}
