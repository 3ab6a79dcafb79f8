/*
 * Shows a heading over an address, using two labels built by InfoItemView.CreateRows and bound to
 * this view. The address label binds to Lines, a computed text, so setting Adress raises a change
 * notification for Lines to refresh it.
 */
using LorvaVia.Model.Responses;

namespace LorvaVia.View.CustomElements;

/// <summary>
/// An address of the basic data page under its heading (Text): street and number, then post code
/// and town.
/// </summary>
public class AdressView : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(AdressView), null);
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public static readonly BindableProperty AdressProperty = BindableProperty.Create(nameof(Adress), typeof(Adress), typeof(AdressView), null,
        propertyChanged: (bindable, oldValue, newValue) => ((AdressView)bindable).OnPropertyChanged(nameof(Lines)));
    public Adress Adress
    {
        get => (Adress)GetValue(AdressProperty);
        set => SetValue(AdressProperty, value);
    }

    /// <summary>
    /// With no address, the resource's not-specified text shows. Otherwise there are two lines:
    /// street Main, number 5, zip 11000 and city Praha give "Main 5" then "11000 Praha".
    /// </summary>
    public string Lines => Adress == null
        ? Properties.Resources.NotSpecified
        : $"{Adress.Street} {Adress.HouseNumber}\n{Adress.ZipCode} {Adress.City}";

    public AdressView()
    {
        Content = InfoItemView.CreateRows(new Binding(nameof(Text), source: this), new Binding(nameof(Lines), source: this));
    }
}
