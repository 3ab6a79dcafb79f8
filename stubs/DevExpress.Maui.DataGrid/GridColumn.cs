// Stand-in for the columns of DevExpress.Maui.DataGrid (NuGet DevExpress.Maui.DataGrid):
// GridColumn (width, background) and TemplateColumn (cells built from DisplayTemplate).
namespace DevExpress.Maui.DataGrid;

/// <summary>A column is an Element in the grid's logical tree, so DynamicResource values resolve.</summary>
public abstract class GridColumn : Element
{
    public static readonly BindableProperty BackgroundColorProperty =
        BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(GridColumn));

    /// <summary>Width in device units; 0 shares the rest of the grid's width.</summary>
    public static readonly BindableProperty WidthProperty =
        BindableProperty.Create(nameof(Width), typeof(double), typeof(GridColumn), 0d);

    public Color BackgroundColor
    {
        get => (Color)GetValue(BackgroundColorProperty);
        set => SetValue(BackgroundColorProperty, value);
    }

    public double Width
    {
        get => (double)GetValue(WidthProperty);
        set => SetValue(WidthProperty, value);
    }

    internal abstract View CreateCellContent();
}

public class TemplateColumn : GridColumn
{
    public static readonly BindableProperty DisplayTemplateProperty =
        BindableProperty.Create(nameof(DisplayTemplate), typeof(DataTemplate), typeof(TemplateColumn));

    public DataTemplate DisplayTemplate
    {
        get => (DataTemplate)GetValue(DisplayTemplateProperty);
        set => SetValue(DisplayTemplateProperty, value);
    }

    internal override View CreateCellContent() => DisplayTemplate?.CreateContent() as View;
}
