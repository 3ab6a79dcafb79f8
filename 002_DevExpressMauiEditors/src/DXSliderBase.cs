// DXSliderBase of the DevExpress.Maui.Editors part: the layout under DXSlider. It holds the range,
// orientation, track appearance, animation settings and tickmarks; it lets MAUI layout call the
// slider's MeasureCore/ArrangeCore; it converts between values and positions along the work area
// (the stretch of the track the thumb centre can reach); and it raises the slider's touch events.
// There is no touch system here: RaiseTap and RaisePan deliver a finger's tap or drag.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;

namespace DevExpress.Maui.Editors {
    public abstract class DXSliderBase : Layout {
        public static readonly BindableProperty MinValueProperty = new BPRegistrar<DXSliderBase>().Create("MinValue", 0d, (x, ov, nv) => x.OnMinValueChanged());
        public static readonly BindableProperty MaxValueProperty = new BPRegistrar<DXSliderBase>().Create("MaxValue", 100d, (x, ov, nv) => x.OnMaxValueChanged());
        public static readonly BindableProperty OrientationProperty = new BPRegistrar<DXSliderBase>().Create("Orientation", StackOrientation.Horizontal, (x, ov, nv) => x.OnOrientationChanged());
        public static readonly BindableProperty TrackAppearanceProperty = new BPRegistrar<DXSliderBase>().Create("TrackAppearance", (DXSliderTrackAppearance)null, (x, ov, nv) => x.OnTrackAppearanceChanged(ov, nv));
        public static readonly BindableProperty AnimationDurationProperty = new BPRegistrar<DXSliderBase>().Create("AnimationDuration", TimeSpan.FromMilliseconds(200));
        public static readonly BindableProperty AnimationEasingProperty = new BPRegistrar<DXSliderBase>().Create("AnimationEasing", Easing.CubicOut);

        bool arranged;
        Size lastConstraint;
        Rect lastBounds;

        protected DXSliderBase() {
            LogicalChildrenCore = new LogicalChildList(this);
            var tickmarks = new ObservableCollection<DXSliderTickmark>();
            tickmarks.CollectionChanged += OnTickmarksChanged;
            Tickmarks = tickmarks;
            TrackAppearance = new DXSliderTrackAppearance();
        }

        public double MinValue { get => (double)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public DXSliderTrackAppearance TrackAppearance { get => (DXSliderTrackAppearance)GetValue(TrackAppearanceProperty); set => SetValue(TrackAppearanceProperty, value); }
        /// <summary>How long the thumb takes to glide to a tapped value. Read when the slider is created.</summary>
        public TimeSpan AnimationDuration { get => (TimeSpan)GetValue(AnimationDurationProperty); set => SetValue(AnimationDurationProperty, value); }
        public Easing AnimationEasing { get => (Easing)GetValue(AnimationEasingProperty); set => SetValue(AnimationEasingProperty, value); }
        /// <summary>Marks drawn on the track at their values.</summary>
        public IList<DXSliderTickmark> Tickmarks { get; }

        public event EventHandler<DXTapEventArgs> TapPressed;
        public event EventHandler<DXPanEventArgs> Pan;
        public event EventHandler<DXTapEventArgs> TapReleased;
        public event EventHandler ValueChanged;

        /// <summary>A finger taps the slider at position (in the slider's coordinates).</summary>
        public void RaiseTap(Point position) {
            if (!IsEnabled) return;
            TapPressed?.Invoke(this, new DXTapEventArgs(position));
            TapReleased?.Invoke(this, new DXTapEventArgs(position));
        }

        /// <summary>
        /// A finger goes down at path[0], drags through the other points and lifts at the last:
        /// TapPressed, Pan Started, Pan Running for each further point, Pan Completed, TapReleased.
        /// </summary>
        public void RaisePan(params Point[] path) {
            if (!IsEnabled || path.Length == 0) return;
            TapPressed?.Invoke(this, new DXTapEventArgs(path[0]));
            Pan?.Invoke(this, new DXPanEventArgs(GestureStatus.Started, path[0]));
            foreach (Point p in path.Skip(1)) Pan?.Invoke(this, new DXPanEventArgs(GestureStatus.Running, p));
            Pan?.Invoke(this, new DXPanEventArgs(GestureStatus.Completed, path[^1]));
            TapReleased?.Invoke(this, new DXTapEventArgs(path[^1]));
        }

        protected void RaiseValueChanged() => ValueChanged?.Invoke(this, EventArgs.Empty);

        // Layout

        /// <summary>The slider's drawn parts, drawn in order (later ones on top).</summary>
        protected IList<IView> VisualChildrenCore => Children;
        /// <summary>Elements that are not drawn but take part in the logical tree (appearances).</summary>
        protected IList<Element> LogicalChildrenCore { get; }
        /// <summary>Where the work area starts along the track (left, or top when vertical).</summary>
        protected double WorkAreaAbsoluteStart { get; set; }
        /// <summary>Length of the work area along the track.</summary>
        protected double WorkAreaLength { get; set; }

        protected abstract Size MeasureCore(Size constraint);
        protected abstract void ArrangeCore(Rect bounds);

        protected override ILayoutManager CreateLayoutManager() => new SliderLayoutManager(this);

        protected Size MeasureChild(IView child, Size constraint) => child.Measure(constraint.Width, constraint.Height);
        protected Size GetDesiredSize(IView child) => child.DesiredSize;
        protected void ArrangeChild(IView child, Rect bounds) {
            child.Arrange(new Rect(bounds.X, bounds.Y, Math.Max(0, bounds.Width), Math.Max(0, bounds.Height)));
        }

        /// <summary>
        /// Asks for a new layout pass. A slider shown on a platform gets one from the platform; one
        /// without a platform view is laid out again at once in the space it last had, unless
        /// skipRelayout is set.
        /// </summary>
        protected void InvalidateMeasure(bool skipRelayout) {
            InvalidateMeasure();
            if (skipRelayout || !arranged || Handler != null) return;
            MeasureCore(lastConstraint);
            ArrangeCore(lastBounds);
        }

        /// <summary>Places each tickmark centred on its value, across the middle of the track.</summary>
        protected void ArrangeTickmarks(Rect bounds) {
            foreach (DXSliderTickmark x in Tickmarks) {
                Size size = GetDesiredSize(x);
                double position = GetPositionByValue(x.Value);
                if (Orientation == StackOrientation.Horizontal)
                    ArrangeChild(x, new Rect(position - size.Width / 2, bounds.Y + bounds.Height / 2 - size.Height / 2, size.Width, size.Height));
                else
                    ArrangeChild(x, new Rect(bounds.X + bounds.Width / 2 - size.Width / 2, position - size.Height / 2, size.Width, size.Height));
            }
        }

        // Values and positions

        protected static double CorrectValue(double value, double minValue, double maxValue) {
            return Math.Max(minValue, Math.Min(maxValue, value));
        }
        /// <summary>Distance along the work area from the start value to value.</summary>
        protected double GetTrackLengthForValue(double value) {
            double range = MaxValue - MinValue;
            if (range <= 0 || WorkAreaLength <= 0) return 0;
            return (CorrectValue(value, MinValue, MaxValue) - MinValue) / range * WorkAreaLength;
        }
        /// <summary>Position of value along the slider; values grow rightward, or upward when vertical.</summary>
        protected double GetPositionByValue(double value) {
            double length = GetTrackLengthForValue(value);
            return Orientation == StackOrientation.Horizontal ? WorkAreaAbsoluteStart + length : WorkAreaAbsoluteStart + WorkAreaLength - length;
        }
        /// <summary>Value at a position along the slider, not clamped to the range.</summary>
        protected double GetValueByPosition(double position) {
            if (WorkAreaLength <= 0) return MinValue;
            double length = Orientation == StackOrientation.Horizontal ? position - WorkAreaAbsoluteStart : WorkAreaAbsoluteStart + WorkAreaLength - position;
            return MinValue + length / WorkAreaLength * (MaxValue - MinValue);
        }
        protected bool IsPositionInThumb(double position, DXBorder thumb) {
            Rect frame = thumb.Frame;
            return Orientation == StackOrientation.Horizontal
                ? position >= frame.Left && position <= frame.Right
                : position >= frame.Top && position <= frame.Bottom;
        }

        // Look of the parts

        protected void SetupTrack(DXSliderTrack track) {
            DXSliderTrackAppearance a = TrackAppearance;
            if (track == null || a == null) return;
            bool horizontal = Orientation == StackOrientation.Horizontal;
            track.WidthRequest = horizontal ? -1 : a.Thickness;
            track.HeightRequest = horizontal ? a.Thickness : -1;
            track.BackgroundColor = !IsEnabled ? a.DisabledBackgroundColor ?? ThemeColor("#1F1D1B20", "#1FE6E0E9")
                : track.IsActive ? a.ActiveBackgroundColor ?? ThemeColor("#6750A4", "#D0BCFF")
                : a.BackgroundColor ?? ThemeColor("#E7E0EC", "#49454F");
            double start = track.HasStartCap ? a.CapLength : 0, end = track.HasEndCap ? a.CapLength : 0;
            ((RoundRectangle)track.StrokeShape).CornerRadius = horizontal
                ? new CornerRadius(start, end, start, end)
                : new CornerRadius(end, end, start, start);
        }

        protected void SetupThumb(DXSliderThumb thumb, DXSliderThumbAppearance a) {
            if (thumb == null || a == null) return;
            thumb.WidthRequest = a.Width;
            thumb.HeightRequest = a.Height;
            Color color = a.BackgroundColor ?? ThemeColor("#6750A4", "#D0BCFF");
            thumb.BackgroundColor = !IsEnabled ? a.DisabledBackgroundColor ?? ThemeColor("#611D1B20", "#61E6E0E9")
                : thumb.IsPressed ? a.PressedBackgroundColor ?? color : color;
            ((RoundRectangle)thumb.StrokeShape).CornerRadius = Math.Min(a.Width, a.Height) / 2;
        }

        protected void SetupTickmarkColor(DXSliderTickmark tickmark, bool isActive) {
            DXSliderTrackAppearance a = TrackAppearance;
            if (tickmark == null || a == null) return;
            tickmark.BackgroundColor = isActive ? a.ActiveTickmarkColor ?? ThemeColor("#E7E0EC", "#381E72")
                : a.TickmarkColor ?? ThemeColor("#6750A4", "#D0BCFF");
        }

        static Color ThemeColor(string light, string dark) {
            return Color.FromArgb(Application.Current?.RequestedTheme == AppTheme.Dark ? dark : light);
        }

        // Change hooks for the slider

        protected virtual void OnMinValueChanged() => InvalidateMeasure(false);
        protected virtual void OnMaxValueChanged() => InvalidateMeasure(false);
        protected virtual void OnOrientationChanged() { }
        protected virtual void OnIsEnabledChanged() { }
        protected virtual void OnThemeChanged() { }
        protected virtual void SetupTickmarksColor() { }
        protected virtual void OnTrackAppearanceChanged(DXSliderTrackAppearance oldValue, DXSliderTrackAppearance newValue) {
            if (oldValue != null) { oldValue.PropertyChanged -= OnTrackAppearancePropertyChangedCore; LogicalChildrenCore.Remove(oldValue); }
            if (newValue != null) { newValue.PropertyChanged += OnTrackAppearancePropertyChangedCore; LogicalChildrenCore.Add(newValue); }
            SetupTickmarksColor();
        }
        protected virtual void OnTrackAppearancePropertyChanged(object sender, PropertyChangedEventArgs e) {
            SetupTickmarksColor();
        }
        void OnTrackAppearancePropertyChangedCore(object sender, PropertyChangedEventArgs e) => OnTrackAppearancePropertyChanged(sender, e);

        protected override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsEnabledProperty.PropertyName) OnIsEnabledChanged();
        }

        // The theme is followed while the slider is in a tree.
        protected override void OnParentSet() {
            base.OnParentSet();
            Application app = Application.Current;
            if (app == null) return;
            app.RequestedThemeChanged -= OnRequestedThemeChanged;
            if (Parent != null) app.RequestedThemeChanged += OnRequestedThemeChanged;
        }
        void OnRequestedThemeChanged(object sender, AppThemeChangedEventArgs e) => OnThemeChanged();

        // Tickmarks are drawn above the tracks and below the thumb.
        void OnTickmarksChanged(object sender, NotifyCollectionChangedEventArgs e) {
            foreach (DXSliderTickmark x in Children.OfType<DXSliderTickmark>().Where(x => !Tickmarks.Contains(x)).ToList())
                Children.Remove(x);
            foreach (DXSliderTickmark x in Tickmarks.Where(x => !Children.Contains(x))) {
                int index = Children.TakeWhile(c => c is not DXSliderThumb).Count();
                Children.Insert(index, x);
            }
            SetupTickmarksColor();
            InvalidateMeasure(false);
        }
        internal void OnTickmarkValueChanged() {
            SetupTickmarksColor();
            InvalidateMeasure(false);
        }

        sealed class SliderLayoutManager : ILayoutManager {
            readonly DXSliderBase slider;
            public SliderLayoutManager(DXSliderBase slider) { this.slider = slider; }

            public Size Measure(double widthConstraint, double heightConstraint) {
                slider.lastConstraint = new Size(widthConstraint, heightConstraint);
                Size size = slider.MeasureCore(slider.lastConstraint);
                IView view = slider;
                return new Size(
                    LayoutManager.ResolveConstraints(widthConstraint, view.Width, size.Width, view.MinimumWidth, view.MaximumWidth),
                    LayoutManager.ResolveConstraints(heightConstraint, view.Height, size.Height, view.MinimumHeight, view.MaximumHeight));
            }

            public Size ArrangeChildren(Rect bounds) {
                slider.lastBounds = bounds;
                slider.arranged = true;
                slider.ArrangeCore(bounds);
                return bounds.Size;
            }
        }

        sealed class LogicalChildList : Collection<Element> {
            readonly DXSliderBase owner;
            public LogicalChildList(DXSliderBase owner) { this.owner = owner; }

            protected override void InsertItem(int index, Element item) { base.InsertItem(index, item); owner.AddLogicalChild(item); }
            protected override void RemoveItem(int index) { owner.RemoveLogicalChild(this[index]); base.RemoveItem(index); }
            protected override void SetItem(int index, Element item) { owner.RemoveLogicalChild(this[index]); base.SetItem(index, item); owner.AddLogicalChild(item); }
            protected override void ClearItems() { foreach (Element x in this) owner.RemoveLogicalChild(x); base.ClearItems(); }
        }
    }
}
