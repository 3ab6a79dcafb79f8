/*
 * Heading label whose text follows the bindable Text property and whose colour follows the
 * DarkGreenColor resource.
 */
namespace LorvaVia.View.CustomElements;

/// <summary>
/// Section heading of the basic data page.
/// </summary>
public class TitleView : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TitleView), null);
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public TitleView()
    {
        var label = new Label { FontFamily = "PoppinsSemiBold", FontSize = 16, FontAttributes = FontAttributes.Bold, Margin = new Thickness(5, 10, 5, 0) };
        // The source is this view itself, so setting Text in code or XAML updates the label.
        label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
        label.SetDynamicResource(Label.TextColorProperty, "DarkGreenColor");
        Content = label;
    }
}
