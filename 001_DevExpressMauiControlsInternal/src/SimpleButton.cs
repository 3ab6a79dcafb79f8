// SimpleButton of the DevExpress.Maui.Controls part: a MAUI Button with an icon and a text colour
// shown while it is pressed. Pressed, Released and Clicked are Button's own.
namespace DevExpress.Maui.Controls {
    public class SimpleButton : Button {
        public static readonly BindableProperty PressedTextColorProperty = BindableProperty.Create(
            nameof(PressedTextColor), typeof(Color), typeof(SimpleButton), null,
            propertyChanged: (b, ov, nv) => ((SimpleButton)b).UpdatePressedTrigger());
        public static readonly BindableProperty IconProperty = BindableProperty.Create(
            nameof(Icon), typeof(ImageSource), typeof(SimpleButton), null,
            propertyChanged: (b, ov, nv) => ((SimpleButton)b).ImageSource = (ImageSource)nv);
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(
            nameof(IconColor), typeof(Color), typeof(SimpleButton), null);

        Trigger pressedTrigger;

        /// <summary>Text colour while the button is held down; null keeps TextColor.</summary>
        public Color PressedTextColor { get => (Color)GetValue(PressedTextColorProperty); set => SetValue(PressedTextColorProperty, value); }
        /// <summary>Image shown beside the text.</summary>
        public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        /// <summary>Tint of the icon.</summary>
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }

        // A trigger on IsPressed sets the pressed colour above TextColor and takes it away on
        // release, so a TextColor given by a resource or a binding keeps working underneath.
        void UpdatePressedTrigger() {
            if (pressedTrigger != null) Triggers.Remove(pressedTrigger);
            pressedTrigger = null;
            if (PressedTextColor == null) return;
            pressedTrigger = new Trigger(typeof(SimpleButton)) { Property = IsPressedProperty, Value = true };
            pressedTrigger.Setters.Add(new Setter { Property = TextColorProperty, Value = PressedTextColor });
            Triggers.Add(pressedTrigger);
        }
    }
}
