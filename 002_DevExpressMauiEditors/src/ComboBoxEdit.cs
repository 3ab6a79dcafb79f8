// ComboBoxEdit of the DevExpress.Maui.Editors part: picks one item of ItemsSource, a MAUI Picker
// inside the EditBase frame. SelectedItem and SelectedIndex always name the same item (null and -1
// for none); SelectionChanged is raised once for each real change, whichever way it was made.
using System.Collections;

namespace DevExpress.Maui.Editors {
    public class ComboBoxEdit : EditBase {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(ComboBoxEdit), null,
            propertyChanged: (b, ov, nv) => ((ComboBoxEdit)b).OnItemsSourceChanged());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(object), typeof(ComboBoxEdit), null, BindingMode.TwoWay,
            propertyChanged: (b, ov, nv) => ((ComboBoxEdit)b).SelectItem(nv),
            coerceValue: (b, v) => ((ComboBoxEdit)b).items.Contains(v) ? v : null);
        /// <summary>
        /// An index outside 0 to Count-1 is coerced to -1. With three items, setting 5 leaves
        /// SelectedIndex at -1 and clears the selection.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(ComboBoxEdit), -1, BindingMode.TwoWay,
            propertyChanged: (b, ov, nv) => ((ComboBoxEdit)b).SelectIndex((int)nv),
            coerceValue: (b, v) => (int)v >= 0 && (int)v < ((ComboBoxEdit)b).items.Count ? v : -1);

        readonly Picker picker = new Picker();
        List<object> items = new List<object>();
        /// <summary>
        /// Set while Select or OnItemsSourceChanged writes the properties and the picker, so the
        /// change callbacks that those writes fire return at once instead of entering Select again.
        /// </summary>
        bool updating;
        /// <summary>
        /// The selection last reported through SelectionChanged. Select compares against it so
        /// repeated or echoed writes raise nothing.
        /// </summary>
        int lastIndex = -1;
        object lastItem;

        public ComboBoxEdit() {
            EditorHost.Add(picker, 0, 0);
            // A pick made in the picker itself enters Select here. Select's own writes to the
            // picker are skipped by the flag.
            picker.SelectedIndexChanged += (s, e) => { if (!updating) SelectIndex(picker.SelectedIndex); };
            picker.Focused += (s, e) => SetFocused(true);
            picker.Unfocused += (s, e) => SetFocused(false);
            UpdateAppearance();
        }

        public event EventHandler SelectionChanged;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

        void OnItemsSourceChanged() {
            // The items are copied into a new list, so later changes to the source collection are
            // not seen until ItemsSource is set again. A null source gives an empty list.
            items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // The flag stops the picker's index change during the item reset from being taken as a
            // user pick.
            updating = true;
            picker.ItemsSource = items;
            updating = false;
            // The selected item stays selected when the new items hold it.
            SelectItem(SelectedItem);
        }

        void SelectItem(object item) => Select(items.IndexOf(item));
        void SelectIndex(int index) => Select(index);

        /// <summary>
        /// Suppose the items are A, B, C and the picker chooses 1. Then item is B, SelectedIndex
        /// and SelectedItem become 1 and B with their callbacks ignored, the picker already shows
        /// 1, and because lastIndex was -1 the event is raised.
        /// </summary>
        void Select(int index) {
            if (updating) return;
            if (index < 0 || index >= items.Count) index = -1;
            object item = index < 0 ? null : items[index];
            updating = true;
            try {
                SelectedIndex = index;
                SelectedItem = item;
                picker.SelectedIndex = index;
            } finally { updating = false; }
            // Index and item are both compared, so the same item at a new index after an
            // ItemsSource change still counts as a change.
            if (index == lastIndex && Equals(item, lastItem)) return;
            lastIndex = index; lastItem = item;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateAppearance() {
            base.UpdateAppearance();
            if (picker == null) return;
            // The placeholder text becomes the picker's title.
            picker.Title = PlaceholderText;
            picker.TextColor = TextColor;
        }
    }
}
