/*
 * Shows a label over a yes/no value, using the shared InfoItemView.CreateRows layout. Text is a
 * bool, and its binding passes through BoolToStringConverter to produce the displayed text.
 */
using LorvaVia.ViewResources.Converters;

namespace LorvaVia.View.CustomElements;

/// <summary>
/// One labelled yes/no value of the basic data page.
/// </summary>
public class InfoItemBoolView : ContentView
{
    public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(InfoItemBoolView), null);
    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    /// <summary>
    /// Despite its name, Text holds a bool that is false by default, so an unset value shows
    /// whatever the converter gives for false.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(bool), typeof(InfoItemBoolView), false);
    public bool Text
    {
        get => (bool)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public InfoItemBoolView()
    {
        Content = InfoItemView.CreateRows(new Binding(nameof(Label), source: this), new Binding(nameof(Text), source: this, converter: new BoolToStringConverter()));
    }
}
