// PasswordEdit of the DevExpress.Maui.Editors part: a TextEdit that hides what is typed, with an
// eye icon that shows or hides it again. PasswordIconVisibility says when the icon is offered.
namespace DevExpress.Maui.Editors {
    public enum IconVisibility { Auto, Always, Never }

    public class PasswordEdit : TextEdit {
        public static readonly BindableProperty PasswordIconVisibilityProperty = BindableProperty.Create(
            nameof(PasswordIconVisibility), typeof(IconVisibility), typeof(PasswordEdit), IconVisibility.Auto,
            propertyChanged: (b, ov, nv) => ((PasswordEdit)b).UpdateIcon());

        readonly Label icon = new Label { Text = "\U0001F441", VerticalOptions = LayoutOptions.Center };

        public PasswordEdit() {
            Entry.IsPassword = true;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => { Entry.IsPassword = !Entry.IsPassword; UpdateIcon(); };
            icon.GestureRecognizers.Add(tap);
            EditorHost.Add(icon, 1, 0);
            UpdateIcon();
        }

        /// <summary>Auto offers the icon once something is typed; Always and Never as named.</summary>
        public IconVisibility PasswordIconVisibility { get => (IconVisibility)GetValue(PasswordIconVisibilityProperty); set => SetValue(PasswordIconVisibilityProperty, value); }

        protected override void OnTextChanged() {
            base.OnTextChanged();
            UpdateIcon();
        }

        void UpdateIcon() {
            icon.IsVisible = PasswordIconVisibility == IconVisibility.Always
                || (PasswordIconVisibility == IconVisibility.Auto && !string.IsNullOrEmpty(Text));
            icon.Opacity = Entry.IsPassword ? 1 : 0.5;
        }
    }
}
