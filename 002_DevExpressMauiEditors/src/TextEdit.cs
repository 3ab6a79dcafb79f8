// TextEdit of the DevExpress.Maui.Editors part: a single-line text field, a MAUI Entry inside the
// EditBase frame. Typing into the Entry sets Text and setting Text shows it in the Entry; the
// Entry's focus is this editor's focus, so Focused/Unfocused are raised with the TextEdit as sender.
namespace DevExpress.Maui.Editors {
    public class TextEdit : EditBase {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(TextEdit), null, BindingMode.TwoWay,
            propertyChanged: (b, ov, nv) => ((TextEdit)b).OnTextChanged());
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(
            nameof(Keyboard), typeof(Keyboard), typeof(TextEdit), Keyboard.Default,
            propertyChanged: (b, ov, nv) => ((TextEdit)b).Entry.Keyboard = (Keyboard)nv);

        public TextEdit() {
            Entry = new Entry();
            EditorHost.Add(Entry, 0, 0);
            Entry.TextChanged += (s, e) => Text = e.NewTextValue;
            Entry.Focused += (s, e) => SetFocused(true);
            Entry.Unfocused += (s, e) => SetFocused(false);
            UpdateAppearance();
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty); set => SetValue(KeyboardProperty, value); }

        /// <summary>The Entry the user types into.</summary>
        protected Entry Entry { get; }

        /// <summary>Takes the focus away from the field.</summary>
        public new void Unfocus() {
            Entry.Unfocus();
            // Without a platform view nothing else answers the request, so the field lets go itself.
            if (Entry.IsFocused && Entry.Handler == null) ((IView)Entry).IsFocused = false;
        }

        protected virtual void OnTextChanged() {
            if (Entry.Text != Text) Entry.Text = Text;
        }

        protected override void UpdateAppearance() {
            base.UpdateAppearance();
            if (Entry == null) return;
            Entry.Placeholder = PlaceholderText;
            Entry.TextColor = TextColor;
        }
    }
}
