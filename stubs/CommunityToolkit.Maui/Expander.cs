// Stand-in for CommunityToolkit.Maui.Views.Expander (NuGet CommunityToolkit.Maui): a header and a
// content below it; tapping the header toggles IsExpanded, which shows or hides the content.
namespace CommunityToolkit.Maui.Views;

[ContentProperty(nameof(Content))]
public class Expander : VerticalStackLayout
{
    public static readonly BindableProperty HeaderProperty =
        BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander),
            propertyChanged: (b, o, n) => ((Expander)b).Place(0, (View)o, (View)n));

    public static readonly BindableProperty ContentProperty =
        BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander),
            propertyChanged: (b, o, n) => ((Expander)b).Place(1, (View)o, (View)n));

    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((Expander)b).UpdateContentVisibility());

    readonly TapGestureRecognizer headerTap = new TapGestureRecognizer();

    public Expander()
    {
        headerTap.Tapped += (s, e) => IsExpanded = !IsExpanded;
    }

    public View Header
    {
        get => (View)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public View Content
    {
        get => (View)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    // Children hold the header first and the content after it.
    void Place(int slot, View oldView, View newView)
    {
        if (oldView != null)
        {
            Remove(oldView);
            oldView.GestureRecognizers.Remove(headerTap);
        }
        if (newView == null)
            return;
        // Content always goes below the header here; the toolkit's Expander has a Direction that
        // can put it above.
        if (slot == 0)
        {
            newView.GestureRecognizers.Add(headerTap);
            Insert(0, newView);
        }
        else
        {
            Add(newView);
            UpdateContentVisibility();
        }
    }

    void UpdateContentVisibility()
    {
        if (Content != null)
            Content.IsVisible = IsExpanded;
    }
}
