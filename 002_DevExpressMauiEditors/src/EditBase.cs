// EditBase of the DevExpress.Maui.Editors part: the frame every editor shares. A label above the
// field (LabelText, also settable as the attached dx:EditBase.LabelText), a bordered box that
// holds the editor's own MAUI control, and an error line under it shown while HasError is set.
namespace DevExpress.Maui.Editors {
    public class EditBase : ContentView {
        /// <summary>
        /// Because LabelText is attached, it can be set on any bindable object. The change callback
        /// only refreshes when that object is an EditBase, so elsewhere the value is just stored.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.CreateAttached(
            "LabelText", typeof(string), typeof(EditBase), null, propertyChanged: OnAppearancePropertyChanged);
        public static readonly BindableProperty PlaceholderTextProperty = Create<string>(nameof(PlaceholderText), null);
        public static readonly BindableProperty HasErrorProperty = Create(nameof(HasError), false);
        public static readonly BindableProperty ErrorTextProperty = Create<string>(nameof(ErrorText), null);
        public static readonly BindableProperty ErrorForegroundColorProperty = Create<Color>(nameof(ErrorForegroundColor), null);
        public static readonly BindableProperty TextColorProperty = Create<Color>(nameof(TextColor), null);
        public static readonly BindableProperty FocusedLabelColorProperty = Create<Color>(nameof(FocusedLabelColor), null);
        public static readonly BindableProperty FocusedBorderColorProperty = Create<Color>(nameof(FocusedBorderColor), null);

        /// <summary>
        /// Used for the error text and the error border whenever ErrorForegroundColor is null.
        /// </summary>
        static readonly Color DefaultErrorColor = Color.FromArgb("#B3261E");
        /// <summary>
        /// The border colour when there is no error and no focus, or when focused with no
        /// FocusedBorderColor.
        /// </summary>
        static readonly Color DefaultBorderColor = Colors.Gray;

        /// <summary>
        /// Every property made here calls UpdateAppearance on change, so a new appearance property
        /// takes effect without further wiring.
        /// </summary>
        static BindableProperty Create<T>(string name, T defaultValue) {
            return BindableProperty.Create(name, typeof(T), typeof(EditBase), defaultValue, propertyChanged: OnAppearancePropertyChanged);
        }
        /// <summary>
        /// The as-cast lets the attached LabelText change on a non-EditBase object pass without
        /// effect.
        /// </summary>
        static void OnAppearancePropertyChanged(BindableObject bindable, object oldValue, object newValue) {
            (bindable as EditBase)?.UpdateAppearance();
        }

        public static string GetLabelText(BindableObject view) => (string)view.GetValue(LabelTextProperty);
        public static void SetLabelText(BindableObject view, string value) => view.SetValue(LabelTextProperty, value);

        /// <summary>
        /// The label and the error line start hidden. UpdateAppearance shows each one only when it
        /// has text to show.
        /// </summary>
        readonly Label label = new Label { FontSize = 12, IsVisible = false };
        readonly Border box = new Border { Stroke = DefaultBorderColor, StrokeThickness = 1, Padding = new Thickness(8, 0) };
        readonly Label errorLabel = new Label { FontSize = 12, IsVisible = false };

        public EditBase() {
            // Column 0 takes the remaining width and column 1 sizes to its content, so an icon
            // keeps its size while the field stretches.
            EditorHost = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) } };
            box.Content = EditorHost;
            // The stack puts the label on top, the bordered box in the middle and the error line
            // last, with 2 units between them.
            Content = new VerticalStackLayout { Spacing = 2, Children = { label, box, errorLabel } };
            UpdateAppearance();
        }

        public string LabelText { get => GetLabelText(this); set => SetLabelText(this, value); }
        public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
        public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
        public Color ErrorForegroundColor { get => (Color)GetValue(ErrorForegroundColorProperty); set => SetValue(ErrorForegroundColorProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color FocusedLabelColor { get => (Color)GetValue(FocusedLabelColorProperty); set => SetValue(FocusedLabelColorProperty, value); }
        public Color FocusedBorderColor { get => (Color)GetValue(FocusedBorderColorProperty); set => SetValue(FocusedBorderColorProperty, value); }

        /// <summary>The editor's own controls go here: the field in column 0, an optional icon in column 1.</summary>
        protected Grid EditorHost { get; }

        /// <summary>Reports the inner control's focus as this editor's, raising Focused/Unfocused on it.</summary>
        protected void SetFocused(bool focused) {
            // Returning when the state is unchanged keeps repeated focus reports from setting
            // IsFocused and redrawing again.
            if (IsFocused == focused) return;
            ((IView)this).IsFocused = focused;
            UpdateAppearance();
        }

        /// <summary>Applies label, error and colour properties to the inner controls.</summary>
        protected virtual void UpdateAppearance() {
            if (label == null) return;
            label.Text = LabelText;
            label.IsVisible = !string.IsNullOrEmpty(LabelText);
            // Without focus, or with a null FocusedLabelColor, the label keeps its default text
            // colour.
            label.TextColor = IsFocused ? FocusedLabelColor : null;
            // One resolved colour serves both the error text and the error border, so the two
            // always match.
            Color errorColor = ErrorForegroundColor ?? DefaultErrorColor;
            errorLabel.Text = ErrorText;
            errorLabel.TextColor = errorColor;
            // The error line needs both HasError and a non-empty ErrorText. HasError alone still
            // marks the border on the next line.
            errorLabel.IsVisible = HasError && !string.IsNullOrEmpty(ErrorText);
            // Error outranks focus, so with HasError set the border keeps the error colour even
            // while focused. When focused with no FocusedBorderColor, the border stays gray.
            box.Stroke = HasError ? errorColor : IsFocused ? FocusedBorderColor ?? DefaultBorderColor : DefaultBorderColor;
        }
    }
}
