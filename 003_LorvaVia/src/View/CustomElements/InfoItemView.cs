/*
 * Lays out a small label over a larger value. CreateRows builds and binds the two labels, and the
 * address and yes/no views reuse it with their own bindings.
 */
namespace LorvaVia.View.CustomElements;

/// <summary>
/// One labelled value of the basic data page: the label above, the value below.
/// </summary>
public class InfoItemView : ContentView
{
    public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(InfoItemView), null);
    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(InfoItemView), null);
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public InfoItemView()
    {
        Content = CreateRows(new Binding(nameof(Label), source: this), new Binding(nameof(Text), source: this));
    }

    /// <summary>
    /// Takes bindings instead of values, so each caller chooses the source and any converter. The
    /// colours are dynamic resources, so a theme change of DarkGrayColor or GrayInfoSubText
    /// recolours the labels without rebuilding them.
    /// </summary>
    internal static StackLayout CreateRows(Binding labelBinding, Binding valueBinding)
    {
        var label = new Microsoft.Maui.Controls.Label { FontFamily = "WorkSansRegular", FontSize = 13, Margin = new Thickness(5, 5, 5, 0) };
        label.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, labelBinding);
        label.SetDynamicResource(Microsoft.Maui.Controls.Label.TextColorProperty, "DarkGrayColor");
        var value = new Microsoft.Maui.Controls.Label { FontFamily = "PoppinsSemiBold", FontSize = 15, Margin = new Thickness(5, 0, 5, 5) };
        value.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, valueBinding);
        value.SetDynamicResource(Microsoft.Maui.Controls.Label.TextColorProperty, "GrayInfoSubText");
        // The label comes first, so it sits above the value. The margins leave no gap between
        // them: 0 below the label and 0 above the value.
        return new StackLayout { Children = { label, value } };
    }
}
