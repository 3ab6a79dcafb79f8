// The drawn parts of a DXSlider (DevExpress.Maui.Editors part): the two tracks, the thumb and the
// tickmarks are DXBorders that DXSliderBase sizes, colours and places.
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls.Shapes;

namespace DevExpress.Maui.Editors.Internal {
    public class DXSliderTrack : DXBorder {
        /// <param name="isActive">true for the part between the start and the value.</param>
        /// <param name="hasStartCap">rounds the end at the start of the slider (left, or bottom when vertical).</param>
        /// <param name="hasEndCap">rounds the end at the end of the slider (right, or top when vertical).</param>
        public DXSliderTrack(bool isActive, bool hasStartCap, bool hasEndCap) {
            IsActive = isActive; HasStartCap = hasStartCap; HasEndCap = hasEndCap;
            StrokeThickness = 0;
            StrokeShape = new RoundRectangle();
        }
        public bool IsActive { get; }
        public bool HasStartCap { get; }
        public bool HasEndCap { get; }
    }

    public class DXSliderThumb : DXBorder {
        public DXSliderThumb() {
            StrokeThickness = 0;
            StrokeShape = new RoundRectangle();
        }
        /// <summary>true while a finger holds the thumb.</summary>
        public bool IsPressed { get; set; }
    }

    public class DXSliderTickmark : DXBorder {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(double), typeof(DXSliderTickmark), 0d,
            propertyChanged: (b, ov, nv) => (((Element)b).Parent as DXSliderBase)?.OnTickmarkValueChanged());

        public DXSliderTickmark() {
            WidthRequest = 4; HeightRequest = 4;
            StrokeThickness = 0;
            StrokeShape = new RoundRectangle { CornerRadius = 2 };
        }
        /// <summary>The slider value the tickmark marks.</summary>
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    }
}
