// Stand-in for DevExpress.Maui.DataGrid.DataGridView (NuGet DevExpress.Maui.DataGrid): a grid that
// shows one row per item of ItemsSource, one cell per column, and raises Tap for a tapped row.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace DevExpress.Maui.DataGrid;

[ContentProperty(nameof(Columns))]
public class DataGridView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGridView),
            propertyChanged: (b, o, n) => ((DataGridView)b).OnItemsSourceChanged(o, n));

    readonly Grid grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };

    /// <summary>
    /// The cells of each record shown, kept while the columns stay: a record shown again gets its
    /// own cells back (as the grid reuses its rows), so no dropped cell stays bound to a record.
    /// </summary>
    readonly Dictionary<object, View[]> cells = new(ReferenceEqualityComparer.Instance);

    public DataGridView()
    {
        Columns.CollectionChanged += OnColumnsChanged;
        Content = new ScrollView { Content = grid };
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

    public event EventHandler<DataGridGestureEventArgs> Tap;

    /// <summary>The rows shown now, in order (the items of ItemsSource).</summary>
    public IReadOnlyList<object> Rows { get; private set; } = Array.Empty<object>();

    /// <summary>Taps the row of the given item, as a finger on the screen would.</summary>
    public void TapItem(object item) =>
        Tap?.Invoke(this, new DataGridGestureEventArgs(item, IndexOf(item)));

    int IndexOf(object item)
    {
        for (int i = 0; i < Rows.Count; i++)
            if (Equals(Rows[i], item))
                return i;
        return -1;
    }

    void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (GridColumn column in e.OldItems ?? Array.Empty<GridColumn>())
            RemoveLogicalChild(column);
        foreach (GridColumn column in e.NewItems ?? Array.Empty<GridColumn>())
            AddLogicalChild(column);
        cells.Clear();
        Rebuild();
    }

    void OnItemsSourceChanged(object oldValue, object newValue)
    {
        if (oldValue is INotifyCollectionChanged oldList)
            oldList.CollectionChanged -= OnItemsChanged;
        if (newValue is INotifyCollectionChanged newList)
            newList.CollectionChanged += OnItemsChanged;
        Rebuild();
    }

    void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

    void Rebuild()
    {
        grid.Children.Clear();
        grid.RowDefinitions.Clear();
        grid.ColumnDefinitions.Clear();
        Rows = ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        foreach (var column in Columns)
            grid.ColumnDefinitions.Add(new ColumnDefinition(
                column.Width > 0 ? new GridLength(column.Width) : GridLength.Star));

        for (int row = 0; row < Rows.Count; row++)
        {
            var item = Rows[row];
            grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            if (!cells.TryGetValue(item, out var rowCells))
                cells[item] = rowCells = Columns.Select(column => CreateCell(column, item)).ToArray();
            for (int col = 0; col < Columns.Count; col++)
                grid.Add(rowCells[col], col, row);
        }
    }

    View CreateCell(GridColumn column, object item)
    {
        var cell = new ContentView
        {
            Content = column.CreateCellContent(),
            BindingContext = new CellData { Item = item },
        };
        cell.SetBinding(BackgroundColorProperty, new Binding(nameof(GridColumn.BackgroundColor), source: column));
        var tap = new TapGestureRecognizer();
        tap.Tapped += (s, e) => TapItem(item);
        cell.GestureRecognizers.Add(tap);
        return cell;
    }
}

/// <summary>The binding context of a grid cell: the row's record.</summary>
public class CellData
{
    public object Item { get; set; }
}

public class DataGridGestureEventArgs : EventArgs
{
    public DataGridGestureEventArgs(object item, int rowHandle)
    {
        Item = item;
        RowHandle = rowHandle;
    }

    public object Item { get; }
    public int RowHandle { get; }
}
