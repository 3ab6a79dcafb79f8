/*
 * A single-value slider control that lays out a filled track, a remaining track, tickmarks and a
 * draggable thumb along a horizontal or vertical axis. Each Value change is clamped with
 * CorrectValue, recolors tickmarks, requests a new layout and, outside a pan, animates from the
 * old to the new value. ArrangeCore reads the animation's current value, so the thumb and tracks
 * follow the animation frame by frame. The tap, pan and release handlers share tapShift and isPan,
 * and appearance, theme, orientation and enabled changes all re-run SetupTrack and SetupThumb.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.ComponentModel;
using System.Linq;
namespace DevExpress.Maui.Editors {
    public class DXSlider : DXSliderBase {
        /// <summary>
        /// Defaults to 50 and binds two-way; the change callback passes the old value to
        /// OnValueChanged so it can animate from it.
        /// </summary>
        public static readonly BindableProperty ValueProperty = new BPRegistrar<DXSlider>().Create<double>("Value", 50,
            (x, ov, nv) => { x.OnValueChanged(ov); }, null, null, BindingMode.TwoWay);
        /// <summary>
        /// The change callback moves the PropertyChanged subscription and logical-child membership
        /// from the old appearance object to the new one.
        /// </summary>
        public static readonly BindableProperty ThumbAppearanceProperty = new BPRegistrar<DXSlider>().Create("ThumbAppearance", (DXSliderThumbAppearance)null,
            (x, ov, nv) => { x.OnThumbAppearanceChanged(ov, nv); }, null, null, BindingMode.OneWay);

        public DXSlider() : base() {
            activeTrack = new DXSliderTrack(true, true, false); VisualChildrenCore.Add(activeTrack);
            track = new DXSliderTrack(false, false, true); VisualChildrenCore.Add(track);
            thumb = new DXSliderThumb(); VisualChildrenCore.Add(thumb);
            // Assigning the appearance fires OnThumbAppearanceChanged before valueAnimation
            // exists, which is why the layout and value code reach the animation through
            // null-conditional access.
            ThumbAppearance = new DXSliderThumbAppearance();
            SetupTrack(activeTrack); SetupTrack(track);
            SetupThumb(thumb, ThumbAppearance);
            TapPressed += OnTapPressed;
            Pan += OnPan;
            TapReleased += OnTapReleased;
            // Duration and easing are read once here, so later changes to AnimationDuration or
            // AnimationEasing are not picked up by this animation object.
            valueAnimation = new DXSliderAnimation(this, "Value", (uint)AnimationDuration.TotalMilliseconds, AnimationEasing, OnValueAnimationProgress);
        }

        public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public DXSliderThumbAppearance ThumbAppearance { get { return (DXSliderThumbAppearance)GetValue(ThumbAppearanceProperty); } set { SetValue(ThumbAppearanceProperty, value); } }

        protected internal DXBorder ActiveTrack { get { return activeTrack; } }
        protected internal DXBorder Track { get { return track; } }
        protected internal DXBorder Thumb { get { return thumb; } }
        /// <summary>
        /// All tickmarks are measured so each has a desired size, but only the first one's size
        /// enters the result. Along the axis the size is the largest of the thumb, a tickmark and
        /// both caps. Across it, the size is the largest of the track, a tickmark and the thumb.
        /// For example, horizontally, with a 20x20 thumb, a cap of 4, a 2x8 tickmark and a track 4
        /// high, the result is 20 wide and 20 high.
        /// </summary>
        protected override Size MeasureCore(Size constraint) {
            Size activeTrackSize = MeasureChild(ActiveTrack, constraint);
            Size trackSize = MeasureChild(Track, constraint);
            Size tickmarkSize = Size.Zero;
            if (Tickmarks.Count > 0) {
                foreach (var x in Tickmarks) {
                    MeasureChild(x, constraint);
                }
                tickmarkSize = MeasureChild(Tickmarks[0], constraint);
            }
            Size thumbSize = MeasureChild(thumb, constraint);
            double width, height;
            if (Orientation == StackOrientation.Horizontal) {
                width = new List<double>() { tickmarkSize.Width, thumbSize.Width, 2 * TrackAppearance.CapLength }.Max();
                height = new List<double>() { activeTrackSize.Height, tickmarkSize.Height, thumbSize.Height }.Max();
            } else {
                width = new List<double>() { activeTrackSize.Width, tickmarkSize.Width, thumbSize.Width }.Max();
                height = new List<double>() { 2 * TrackAppearance.CapLength, tickmarkSize.Height, thumbSize.Height }.Max();
            }
            return new Size(width, height);
        }
        protected override void ArrangeCore(Rect bounds) {
            Size activeTrackSize = GetDesiredSize(ActiveTrack);
            Size trackSize = GetDesiredSize(Track);
            Size thumbSize = GetDesiredSize(thumb);
            double capLength = TrackAppearance.CapLength;
            double thumbXOffset = thumbSize.Width / 2;
            double thumbYOffset = thumbSize.Height / 2;
            double offset = ThumbAppearance.SideMargin;
            Point activeTrackPosition, trackPosition, thumbPosition;
            if (Orientation == StackOrientation.Horizontal) {
                // Padding is the larger of the cap and half the thumb, so neither the caps nor a
                // thumb at either end spills outside the bounds.
                double padding = System.Math.Max(capLength, thumbXOffset);
                WorkAreaAbsoluteStart = bounds.X + padding; WorkAreaLength = bounds.Width - 2 * padding;
                // During an animation the layout uses the animated value rather than the target,
                // which is what makes the thumb slide.
                double valueLength = GetTrackLengthForValue(valueAnimation?.CurrentValue ?? Value);
                activeTrackPosition = new Point(WorkAreaAbsoluteStart - capLength, bounds.Y + bounds.Height / 2 - trackSize.Height / 2);
                // Worked example: bounds X 0 and width 200, cap 4, thumb 20, SideMargin 2,
                // valueLength 90. The padding is 10 and the work area runs from 10 and is 180
                // long. The active track spans 6 to 88, the thumb spans 90 to 110, and the track
                // spans 112 to 194. This leaves a SideMargin gap on each side of the thumb.
                activeTrackSize.Width = capLength + valueLength - offset - thumbXOffset;
                trackPosition = new Point(WorkAreaAbsoluteStart + valueLength + thumbXOffset + offset, activeTrackPosition.Y);
                trackSize.Width = WorkAreaLength - valueLength - thumbXOffset - offset + capLength;
                thumbPosition = new Point(WorkAreaAbsoluteStart + valueLength - thumbXOffset, bounds.Y + bounds.Height / 2 - thumbYOffset);
            } else {
                // In the vertical case the value grows upward: the active track lies below the
                // thumb, and the remaining track starts at the top cap.
                double padding = System.Math.Max(capLength, thumbYOffset);
                WorkAreaAbsoluteStart = bounds.Y + padding; WorkAreaLength = bounds.Height - 2 * padding;
                double valueLength = GetTrackLengthForValue(valueAnimation?.CurrentValue ?? Value);
                activeTrackPosition = new Point(bounds.X + bounds.Width / 2 - activeTrackSize.Width / 2, WorkAreaAbsoluteStart + WorkAreaLength - valueLength + thumbYOffset + offset);
                activeTrackSize.Height = valueLength - thumbYOffset - offset + capLength;
                trackPosition = new Point(activeTrackPosition.X, WorkAreaAbsoluteStart - capLength);
                trackSize.Height = WorkAreaLength - valueLength - thumbYOffset - offset + capLength;
                thumbPosition = new Point(bounds.X + bounds.Width / 2 - thumbXOffset, WorkAreaAbsoluteStart + WorkAreaLength - valueLength - thumbYOffset);
            }
            ArrangeChild(ActiveTrack, new Rect(activeTrackPosition, activeTrackSize));
            ArrangeChild(Track, new Rect(trackPosition, trackSize));
            // Tickmarks are arranged before the thumb.
            ArrangeTickmarks(bounds);
            ArrangeChild(thumb, new Rect(thumbPosition, thumbSize));
        }

        protected override void OnIsEnabledChanged() {
            base.OnIsEnabledChanged();
            SetupTrack(activeTrack); SetupTrack(track);
            SetupThumb(thumb, ThumbAppearance);
        }
        protected override void OnOrientationChanged() {
            base.OnOrientationChanged();
            SetupTrack(activeTrack); SetupTrack(track);
            SetupThumb(thumb, ThumbAppearance);
            InvalidateMeasure(false);
        }
        protected override void OnTrackAppearancePropertyChanged(object sender, PropertyChangedEventArgs e) {
            base.OnTrackAppearancePropertyChanged(sender, e);
            SetupTrack(activeTrack); SetupTrack(track);
            InvalidateMeasure(false);
        }
        protected override void OnTrackAppearanceChanged(DXSliderTrackAppearance oldValue, DXSliderTrackAppearance newValue) {
            base.OnTrackAppearanceChanged(oldValue, newValue);
            SetupTrack(activeTrack); SetupTrack(track);
            InvalidateMeasure(false);
        }
        protected override void OnMinValueChanged() {
            base.OnMinValueChanged();
            // Writing the clamped value back runs OnValueChanged only when clamping actually
            // changed it.
            Value = CorrectValue(Value, MinValue, MaxValue);
        }
        protected override void OnMaxValueChanged() {
            base.OnMaxValueChanged();
            Value = CorrectValue(Value, MinValue, MaxValue);
        }
        protected virtual void OnValueChanged(double oldValue) {
            // The clamped value is written back inside the property's own change callback. If
            // clamping changes the value, the callback runs again with the in-range value.
            double newValue = CorrectValue(Value, MinValue, MaxValue);
            Value = newValue;
            SetupTickmarksColor();
            InvalidateMeasure(false);
            RaiseValueChanged();
            // While dragging there is no animation, so the thumb stays under the finger.
            if (!isPan) valueAnimation?.Animate(oldValue, newValue);
        }
        protected virtual void OnThumbAppearanceChanged(DXSliderThumbAppearance oldValue, DXSliderThumbAppearance newValue) {
            // Unsubscribing and removing the old appearance stops it from triggering thumb setup
            // on this slider.
            if (oldValue != null) { oldValue.PropertyChanged -= OnThumbAppearancePropertyChanged; LogicalChildrenCore.Remove(oldValue); }
            if (newValue != null) { newValue.PropertyChanged += OnThumbAppearancePropertyChanged; LogicalChildrenCore.Add(newValue); }
            SetupThumb(thumb, ThumbAppearance);
            InvalidateMeasure(false);
        }
        protected override void OnThemeChanged() {
            base.OnThemeChanged();
            SetupTrack(activeTrack); SetupTrack(track);
            SetupThumb(thumb, ThumbAppearance);
        }
        protected override void SetupTickmarksColor() {
            base.SetupTickmarksColor();
            if (Tickmarks != null)
                foreach (DXSliderTickmark x in Tickmarks) SetupTickmarkColor(x, x.Value <= (valueAnimation?.CurrentValue ?? Value));
        }

        private void OnTapPressed(object sender, DXTapEventArgs e) {
            double position = (Orientation == StackOrientation.Horizontal) ? e.Position.X : e.Position.Y;
            // Pressing on the thumb keeps the value and records the gap between the value's
            // position and the touch. For example, with the value at 100 and a touch at 95,
            // tapShift is 5, and a later pan at 135 is read as position 140, so the thumb does not
            // jump. Pressing elsewhere jumps the value to the touch point and clears the shift.
            if (IsPositionInThumb(position, thumb))
                tapShift = GetPositionByValue(Value) - position;
            else {
                Value = CorrectValue(GetValueByPosition(position), MinValue, MaxValue);
                tapShift = 0;
            }
            thumb.IsPressed = true;
            SetupThumb(thumb, ThumbAppearance);
            InvalidateMeasure(false);
        }
        private void OnPan(object sender, DXPanEventArgs e) {
            if (e.StatusType == GestureStatus.Started || e.StatusType == GestureStatus.Running) {
                isPan = true;
                // Stopping the animation here keeps an animation started by the tap from fighting
                // the drag.
                valueAnimation.Stop();
                thumb.IsPressed = true; SetupThumb(thumb, ThumbAppearance);
                double position = (Orientation == StackOrientation.Horizontal) ? e.Position.X : e.Position.Y;
                // The shift recorded on press is added back, so the drag keeps the thumb's
                // original offset from the finger.
                double newValue = GetValueByPosition(position + tapShift);
                Value = CorrectValue(newValue, MinValue, MaxValue);
            }
            // Only completion or cancellation ends the pan; until then, value changes skip
            // animation.
            if (e.StatusType == GestureStatus.Completed || e.StatusType == GestureStatus.Canceled) {
                isPan = false;
                thumb.IsPressed = false; SetupThumb(thumb, ThumbAppearance);
                InvalidateMeasure(false);
            }
        }
        /// <summary>
        /// Release clears only the pressed state. The value set on press stays.
        /// </summary>
        void OnTapReleased(object sender, DXTapEventArgs e) {
            thumb.IsPressed = false; SetupThumb(thumb, ThumbAppearance);
            InvalidateMeasure(false);
        }
        private void OnThumbAppearancePropertyChanged(object sender, PropertyChangedEventArgs e) {
            SetupThumb(thumb, ThumbAppearance);
            InvalidateMeasure(false);
        }
        /// <summary>
        /// Called on each animation step, so tickmark colors and layout track the animated value.
        /// </summary>
        void OnValueAnimationProgress() {
            SetupTickmarksColor();
            InvalidateMeasure(false);
        }

        /// <summary>
        /// Filled portion drawn from the start cap up to the thumb.
        /// </summary>
        DXSliderTrack activeTrack;
        /// <summary>
        /// Remaining portion from the thumb to the end cap.
        /// </summary>
        DXSliderTrack track;
        DXSliderThumb thumb;
        /// <summary>
        /// Offset added to pan positions; set on tap press.
        /// </summary>
        double tapShift;
        /// <summary>
        /// True between pan start and completion or cancel; it suppresses value animation.
        /// </summary>
        bool isPan;
        DXSliderAnimation valueAnimation;
    }
}
