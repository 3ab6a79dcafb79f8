// Appearance settings of a DXSlider's track and thumb (DevExpress.Maui.Editors part). A colour
// left null takes the slider's default for the current light or dark theme.
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors.Internal {
    public class DXSliderTrackAppearance : Element {
        public static readonly BindableProperty ThicknessProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("Thickness", 4d);
        public static readonly BindableProperty CapLengthProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("CapLength", 2d);
        public static readonly BindableProperty BackgroundColorProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("BackgroundColor", (Color)null);
        public static readonly BindableProperty ActiveBackgroundColorProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("ActiveBackgroundColor", (Color)null);
        public static readonly BindableProperty DisabledBackgroundColorProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("DisabledBackgroundColor", (Color)null);
        public static readonly BindableProperty TickmarkColorProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("TickmarkColor", (Color)null);
        public static readonly BindableProperty ActiveTickmarkColorProperty = new BPRegistrar<DXSliderTrackAppearance>().Create("ActiveTickmarkColor", (Color)null);

        /// <summary>Width of the track across the slider.</summary>
        public double Thickness { get => (double)GetValue(ThicknessProperty); set => SetValue(ThicknessProperty, value); }
        /// <summary>How far the rounded ends reach past the first and last value position.</summary>
        public double CapLength { get => (double)GetValue(CapLengthProperty); set => SetValue(CapLengthProperty, value); }
        /// <summary>Colour of the track beyond the value.</summary>
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        /// <summary>Colour of the track between the start and the value.</summary>
        public Color ActiveBackgroundColor { get => (Color)GetValue(ActiveBackgroundColorProperty); set => SetValue(ActiveBackgroundColorProperty, value); }
        public Color DisabledBackgroundColor { get => (Color)GetValue(DisabledBackgroundColorProperty); set => SetValue(DisabledBackgroundColorProperty, value); }
        /// <summary>Colour of tickmarks beyond the value.</summary>
        public Color TickmarkColor { get => (Color)GetValue(TickmarkColorProperty); set => SetValue(TickmarkColorProperty, value); }
        /// <summary>Colour of tickmarks at or below the value.</summary>
        public Color ActiveTickmarkColor { get => (Color)GetValue(ActiveTickmarkColorProperty); set => SetValue(ActiveTickmarkColorProperty, value); }
    }

    public class DXSliderThumbAppearance : Element {
        public static readonly BindableProperty WidthProperty = new BPRegistrar<DXSliderThumbAppearance>().Create("Width", 20d);
        public static readonly BindableProperty HeightProperty = new BPRegistrar<DXSliderThumbAppearance>().Create("Height", 20d);
        public static readonly BindableProperty SideMarginProperty = new BPRegistrar<DXSliderThumbAppearance>().Create("SideMargin", 2d);
        public static readonly BindableProperty BackgroundColorProperty = new BPRegistrar<DXSliderThumbAppearance>().Create("BackgroundColor", (Color)null);
        public static readonly BindableProperty PressedBackgroundColorProperty = new BPRegistrar<DXSliderThumbAppearance>().Create("PressedBackgroundColor", (Color)null);
        public static readonly BindableProperty DisabledBackgroundColorProperty = new BPRegistrar<DXSliderThumbAppearance>().Create("DisabledBackgroundColor", (Color)null);

        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double Height { get => (double)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
        /// <summary>Gap between the thumb and the track on either side of it.</summary>
        public double SideMargin { get => (double)GetValue(SideMarginProperty); set => SetValue(SideMarginProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        /// <summary>Colour while a finger holds the thumb; null keeps BackgroundColor.</summary>
        public Color PressedBackgroundColor { get => (Color)GetValue(PressedBackgroundColorProperty); set => SetValue(PressedBackgroundColorProperty, value); }
        public Color DisabledBackgroundColor { get => (Color)GetValue(DisabledBackgroundColorProperty); set => SetValue(DisabledBackgroundColorProperty, value); }
    }
}
