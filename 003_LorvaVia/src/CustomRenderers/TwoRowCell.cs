/*
 * Builds a list row in its constructor: a text column with a title label over a detail label, and
 * an arrow image to its right. The labels bind their Text to the Title and Detail paths of the
 * cell's binding context, so each item shown needs properties with those names.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LorvaVia.Properties;

namespace LorvaVia.CustomRenderers
{
    public class TwoRowCell : ViewCell
    {
        public TwoRowCell()
        {
            StackLayout cellWrapper = new()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5, 0, 5, 0)
            };

            // FillAndExpand lets the text column take the row's spare width, which pushes the
            // image column to the right edge.
            StackLayout textLayout = new()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 3, 0, 3)
            };

            StackLayout bitmapLayout = new()
            {
                Padding = new Thickness(5, 5, 5, 5)
            };

            Label textLabel = new()
            {
                Style = Device.Styles.ListItemTextStyle,
                TextColor = Color.FromArgb(Resources.Black)
            };

            Label detailLabel = new()
            {
                Style = Device.Styles.ListItemDetailTextStyle,
                TextColor = Color.FromArgb(Resources.Gray)
            };

            textLabel.SetBinding(Label.TextProperty, "Title");
            detailLabel.SetBinding(Label.TextProperty, "Detail");

            Image image = new()
            {
                Source = "arrow_more.png"
            };

            textLayout.Children.Add(textLabel);
            textLayout.Children.Add(detailLabel);

            bitmapLayout.Children.Add(image);

            cellWrapper.Children.Add(textLayout);
            cellWrapper.Children.Add(bitmapLayout);

            View = cellWrapper;
        }
    }
}
