// Stand-in for FaulandCc.MAUI.GesturePatternView (NuGet FaulandCc.MAUI.GesturePatternView): a grid
// of touch points the user joins into a pattern. With no touch screen the host enters the pattern
// (the touched points in order) with EnterPattern; the view keeps it and raises
// GesturePatternCompleted until Clear empties it.
namespace FaulandCc.MAUI.GesturePatternView;

public class GesturePatternView : View
{
    public static readonly BindableProperty HorizontalTouchPointsProperty = Create(nameof(HorizontalTouchPoints), typeof(int), 3);
    public static readonly BindableProperty VerticalTouchPointsProperty = Create(nameof(VerticalTouchPoints), typeof(int), 3);
    public static readonly BindableProperty TouchPointColorProperty = Create(nameof(TouchPointColor), typeof(Color), null);
    public static readonly BindableProperty TouchPointHighlightColorProperty = Create(nameof(TouchPointHighlightColor), typeof(Color), null);
    public static readonly BindableProperty TouchPointStrokeWidthProperty = Create(nameof(TouchPointStrokeWidth), typeof(float), 0f);
    public static readonly BindableProperty TouchPointTouchedStrokeWidthProperty = Create(nameof(TouchPointTouchedStrokeWidth), typeof(float), 0f);
    public static readonly BindableProperty TouchPointInnerCircleStrokeWidthProperty = Create(nameof(TouchPointInnerCircleStrokeWidth), typeof(float), 0f);
    public static readonly BindableProperty LineDrawingColorProperty = Create(nameof(LineDrawingColor), typeof(Color), null);
    public static readonly BindableProperty LineDrawingStrokeWidthProperty = Create(nameof(LineDrawingStrokeWidth), typeof(float), 0f);
    public static readonly BindableProperty LineDrawnColorProperty = Create(nameof(LineDrawnColor), typeof(Color), null);
    public static readonly BindableProperty LineDrawnStrokeWidthProperty = Create(nameof(LineDrawnStrokeWidth), typeof(float), 0f);

    static BindableProperty Create(string name, Type type, object defaultValue) =>
        BindableProperty.Create(name, type, typeof(GesturePatternView), defaultValue);

    public event EventHandler<GesturePatternCompletedEventArgs> GesturePatternCompleted;

    /// <summary>The touched points, numbered row by row from 0; empty when nothing is drawn.</summary>
    public IReadOnlyList<int> TouchedPoints { get; private set; } = Array.Empty<int>();

    /// <summary>The drawn pattern's value (the touched points' numbers in order, e.g. "0,4,8"), null when nothing is drawn.</summary>
    public string GesturePatternValue { get; private set; }

    public int HorizontalTouchPoints { get => (int)GetValue(HorizontalTouchPointsProperty); set => SetValue(HorizontalTouchPointsProperty, value); }
    public int VerticalTouchPoints { get => (int)GetValue(VerticalTouchPointsProperty); set => SetValue(VerticalTouchPointsProperty, value); }
    public Color TouchPointColor { get => (Color)GetValue(TouchPointColorProperty); set => SetValue(TouchPointColorProperty, value); }
    public Color TouchPointHighlightColor { get => (Color)GetValue(TouchPointHighlightColorProperty); set => SetValue(TouchPointHighlightColorProperty, value); }
    public float TouchPointStrokeWidth { get => (float)GetValue(TouchPointStrokeWidthProperty); set => SetValue(TouchPointStrokeWidthProperty, value); }
    public float TouchPointTouchedStrokeWidth { get => (float)GetValue(TouchPointTouchedStrokeWidthProperty); set => SetValue(TouchPointTouchedStrokeWidthProperty, value); }
    public float TouchPointInnerCircleStrokeWidth { get => (float)GetValue(TouchPointInnerCircleStrokeWidthProperty); set => SetValue(TouchPointInnerCircleStrokeWidthProperty, value); }
    public Color LineDrawingColor { get => (Color)GetValue(LineDrawingColorProperty); set => SetValue(LineDrawingColorProperty, value); }
    public float LineDrawingStrokeWidth { get => (float)GetValue(LineDrawingStrokeWidthProperty); set => SetValue(LineDrawingStrokeWidthProperty, value); }
    public Color LineDrawnColor { get => (Color)GetValue(LineDrawnColorProperty); set => SetValue(LineDrawnColorProperty, value); }
    public float LineDrawnStrokeWidth { get => (float)GetValue(LineDrawnStrokeWidthProperty); set => SetValue(LineDrawnStrokeWidthProperty, value); }

    /// <summary>
    /// Draws a pattern through the given points (numbered row by row from 0), each at most once,
    /// and raises GesturePatternCompleted with its value.
    /// </summary>
    public void EnterPattern(params int[] points)
    {
        int count = HorizontalTouchPoints * VerticalTouchPoints;
        if (points.Length == 0 || points.Any(p => p < 0 || p >= count) || points.Distinct().Count() != points.Length)
            throw new ArgumentException($"A pattern joins distinct points from 0 to {count - 1}.", nameof(points));

        TouchedPoints = points.ToArray();
        GesturePatternValue = string.Join(",", points);
        GesturePatternCompleted?.Invoke(this, new GesturePatternCompletedEventArgs(GesturePatternValue));
    }

    /// <summary>Removes the drawn pattern.</summary>
    public void Clear()
    {
        TouchedPoints = Array.Empty<int>();
        GesturePatternValue = null;
    }
}

public class GesturePatternCompletedEventArgs : EventArgs
{
    public GesturePatternCompletedEventArgs(string gesturePatternValue) => GesturePatternValue = gesturePatternValue;

    public string GesturePatternValue { get; }
}
