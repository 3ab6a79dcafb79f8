// The stand-in phone (host of the app): what the user sees and touches. Reads the visible texts of
// the current page and acts on an element found by x:Name or by its text, as a finger would.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace PhoneHost;

/// <summary>One screen: the page's title, its visible texts in order, and the menu (flyout) entries.</summary>
public sealed record ScreenShot(string Page, string Title, IReadOnlyList<string> Texts, IReadOnlyList<string> Menu)
{
    public override string ToString() =>
        $"== {Title} ({Page})\n" + string.Concat(Texts.Select(t => "  " + t + "\n")) +
        (Menu.Count > 0 ? "  menu: " + string.Join(" | ", Menu) + "\n" : "");
}

sealed class Finger(Window window)
{
    /// <summary>A visible element with the text the user reads on it.</summary>
    record Spot(Element Element, string Text);

    readonly Dictionary<(ItemsView, object), View> realized = new();

    /// <summary>An open popup over the page (the stand-in toolkit's), which takes the touches.</summary>
    static Element Overlay => AppServices.Popups().LastOrDefault();

    public Page CurrentPage => Innermost(window.Navigation.ModalStack.LastOrDefault() ?? window.Page);
    FlyoutPage Flyout => window.Navigation.ModalStack.Count == 0 ? Find<FlyoutPage>(window.Page) : null;

    static Page Innermost(Page page) => page switch
    {
        FlyoutPage f => Innermost(f.Detail),
        NavigationPage n => Innermost(n.CurrentPage),
        TabbedPage t => Innermost(t.CurrentPage),
        Shell s => Innermost(s.CurrentPage),
        _ => page,
    };

    static T Find<T>(Page page) where T : Page => page as T ?? (page is NavigationPage n ? Find<T>(n.CurrentPage) : null);

    public ScreenShot Look()
    {
        var page = CurrentPage;
        var flyout = Flyout;
        var texts = Spots(page).Select(s => s.Text).ToList();
        if (Overlay is { } popup) texts.AddRange(Spots(popup).Select(s => s.Text).Prepend("-- popup --"));
        var menu = flyout == null ? [] : Spots(flyout.Flyout).Where(s => s.Element is not Page).Select(s => s.Text).ToList();
        return new ScreenShot(page?.GetType().Name, page?.Title, texts, menu);
    }

    IEnumerable<Spot> Spots(Element e)
    {
        if (e is VisualElement { IsVisible: false }) yield break;
        if (Text(e) is { } text) yield return new Spot(e, text);
        if (e is Page page)
        {
            // A tab shows its tabbed page's tab titles and toolbar above its own content.
            if (page.Parent is TabbedPage tabs)
                foreach (var tab in tabs.Children) yield return new Spot(tab, tab == page ? $"<{tab.Title}>" : $"({tab.Title})");
            foreach (var t in page.ToolbarItems.Concat((page.Parent as TabbedPage)?.ToolbarItems ?? []))
                yield return new Spot(t, "[" + (t.Text ?? t.StyleId ?? (t.IconImageSource as FileImageSource)?.File) + "]");
        }
        foreach (var child in Children(e))
            foreach (var s in Spots(child)) yield return s;
    }

    IEnumerable<Element> Children(Element e)
    {
        switch (e)
        {
            case FlyoutPage f: return [f.IsPresented ? f.Flyout : f.Detail];
            case NavigationPage n: return [n.CurrentPage];
            case TabbedPage t: return [t.CurrentPage];
            case ListView l:
                return ((ITemplatedItemsView<Cell>)l).TemplatedItems.Cast<Cell>().Select(c => c is ViewCell v ? (Element)v.View : c);
            case Picker or DatePicker or TimePicker: return [];
            case ItemsView items:
                var list = (items.ItemsSource as IEnumerable)?.Cast<object>().Select(i => Realize(items, i)).ToList() ?? [];
                return list.Count > 0 ? list : items.EmptyView is View empty ? [empty] : [];
            default:
                return ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>();
        }
    }

    /// <summary>An item of a CollectionView as its template makes it (kept, so it keeps its state).</summary>
    View Realize(ItemsView items, object item)
    {
        if (realized.TryGetValue((items, item), out var view)) return view;
        var template = items.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, items) : items.ItemTemplate;
        view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
        view.BindingContext = item;
        items.AddLogicalChild(view);
        return realized[(items, item)] = view;
    }

    static string Text(Element e) => e switch
    {
        Page => null,
        Label l => l.FormattedText?.ToString() is { Length: > 0 } f ? f : l.Text,
        Button b => "[" + b.Text + "]",
        ImageButton b => "[" + (b.StyleId ?? "image") + "]",
        Entry or Editor or SearchBar => $"{e.StyleId}: {((InputView)e).Text ?? "(" + ((InputView)e).Placeholder + ")"}",
        Picker p => $"{p.StyleId}: {(p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "(" + p.Title + ")")}",
        DatePicker d => $"{d.StyleId}: {d.Date:d.M.yyyy}",
        TimePicker t => $"{t.StyleId}: {t.Time:hh\\:mm}",
        Switch s => $"{s.StyleId}: {(s.IsToggled ? "on" : "off")}",
        CheckBox c => $"{c.StyleId}: {(c.IsChecked ? "[x]" : "[ ]")}",
        RadioButton r => $"({(r.IsChecked ? "x" : " ")}) {r.Content}",
        TextCell c => c.Text + (string.IsNullOrEmpty(c.Detail) ? "" : " — " + c.Detail),
        ActivityIndicator { IsRunning: true } => "(loading)",
        WebView { Handler: FormWebViewHandler { HasFileInput: true } } => "[file input]",
        Layout or ContentView or ScrollView or Border or Image or BoxView => null,
        _ => e.GetType().GetProperty("Text", typeof(string))?.GetValue(e) as string,
    };

    /// <summary>The visible element named so (x:Name) or showing this text; the menu is searched last.</summary>
    Element Target(string what)
    {
        var top = Overlay ?? CurrentPage;
        var spots = Spots(top).ToList();
        if (Overlay == null && Flyout is { } f) spots.AddRange(Spots(f.Flyout));
        bool Shows(Spot s, StringComparison c) => s.Text != null && (s.Text.Equals(what, c) || s.Text.Trim('[', ']', '<', '>', '(', ')').Equals(what, c));
        // "name#2": the second element so named or showing so (the rows of a list repeat them).
        if (what.LastIndexOf('#') is var h and > 0 && int.TryParse(what[(h + 1)..], out var n))
            return spots.Where(s => s.Element.StyleId == what[..h] || s.Text?.Trim('[', ']') == what[..h])
                .ElementAtOrDefault(n - 1)?.Element ?? throw new InvalidOperationException($"no {n}. \"{what[..h]}\" on the screen");
        return Named(top, what) ?? (Overlay == null ? Named(Flyout?.Flyout, what) : null)
            ?? spots.FirstOrDefault(s => s.Element.StyleId == what)?.Element
            ?? Visible(top).FirstOrDefault(e => e.StyleId == what)
            ?? spots.FirstOrDefault(s => Shows(s, StringComparison.Ordinal))?.Element
            ?? spots.FirstOrDefault(s => Shows(s, StringComparison.OrdinalIgnoreCase))?.Element
            ?? spots.FirstOrDefault(s => s.Text?.Contains(what, StringComparison.OrdinalIgnoreCase) == true)?.Element
            ?? throw new InvalidOperationException($"nothing named or showing \"{what}\" on the screen");
    }

    /// <summary>The element and its visible descendants (a named view that shows no text, e.g. a pattern grid).</summary>
    IEnumerable<Element> Visible(Element e) => e is VisualElement { IsVisible: false } ? [] : Children(e).SelectMany(Visible).Prepend(e);

    static Element Named(Element page, string name)
    {
        try
        {
            if (page?.FindByName(name) is not Element found) return null;
            for (var e = found; e != null && e != page; e = e.Parent)
                if (e is VisualElement { IsVisible: false }) return null;
            return found;
        }
        catch (Exception) { return null; }
    }

    public string Tap(string what)
    {
        var target = Target(what);
        if (target is Page { Parent: TabbedPage tabs } tab) { tabs.CurrentPage = tab; return "tapped " + what; }
        for (var e = target; e != null && e is not Page && e != Overlay?.Parent; e = e.Parent)
        {
            if (e is VisualElement { IsEnabled: false } or MenuItem { IsEnabled: false }) return $"\"{what}\" is not enabled";
            switch (e)
            {
                case IButton b when e is Button or ImageButton:
                    b.Pressed(); b.Released(); b.Clicked(); return "tapped " + what;
                case Switch s: s.IsToggled = !s.IsToggled; return "toggled " + what;
                case CheckBox c: c.IsChecked = !c.IsChecked; return "toggled " + what;
                case RadioButton r: r.IsChecked = true; return "chose " + what;
                case MenuItem m: ((IMenuItemController)m).Activate(); return "tapped " + what;
                case WebView { Handler: FormWebViewHandler form }: return form.ChooseFile();
                case Cell c when c.Parent is ListView l:
                    var cells = ((ITemplatedItemsView<Cell>)l).TemplatedItems.Cast<Cell>().ToList();
                    l.NotifyRowTapped(cells.IndexOf(c), c);
                    return "tapped " + what;
            }
            if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() is { Count: > 0 } taps)
            {
                var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);
                // Every TapGestureRecognizer on the view fires once for this single touch,
                // whatever its NumberOfTapsRequired is; on a real phone, a recognizer that asks
                // for two taps fires only on a double tap.
                foreach (var t in taps) send.Invoke(t, [v, null]);
                return "tapped " + what;
            }
            if (e.Parent is SelectableItemsView items && e.BindingContext is { } item && items.SelectionMode != SelectionMode.None)
            {
                if (items.SelectionMode == SelectionMode.Single) items.SelectedItem = item;
                else items.SelectedItems.Add(item);
                return "selected " + what;
            }
            if (e.GetType().GetMethod("SendClicked", System.Type.EmptyTypes) is { } clicked) { clicked.Invoke(e, []); return "tapped " + what; }
        }
        return $"\"{what}\" does nothing when tapped";
    }

    /// <summary>The field the finger last touched to type into (it keeps the focus until another is touched).</summary>
    VisualElement focused;

    /// <summary>Touching a field to type gives it the focus; the field that had it loses it.</summary>
    void Focus(Element target)
    {
        var field = target as InputView ?? ((IVisualTreeElement)target).GetVisualTreeDescendants().OfType<InputView>().FirstOrDefault();
        if (focused != field && focused is { IsFocused: true }) ((IView)focused).IsFocused = false;
        focused = field;
        if (field is { IsFocused: false }) ((IView)field).IsFocused = true;
    }

    public string Type(string name, string text)
    {
        var target = Target(name);
        Focus(target);
        switch (target)
        {
            // The whole text is set in one assignment, so TextChanged handlers see a single
            // change. On a real keyboard the text changes with each keystroke.
            case InputView input: input.Text = text; break;
            case DatePicker d: d.Date = DateTime.Parse(text, CultureInfo.GetCultureInfo("cs-CZ")); break;
            case TimePicker t: t.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture); break;
            case var v when v.GetType().GetMethod("EnterPattern", [typeof(int[])]) is { } enter:
                enter.Invoke(v, [text.Split(',').Select(int.Parse).ToArray()]);
                return $"drew {text} on {name}";
            default:
                var p = target.GetType().GetProperty("Text", typeof(string));
                if (p?.CanWrite != true) return $"\"{name}\" takes no text";
                p.SetValue(target, text);
                break;
        }
        return $"typed into {name}";
    }

    public string Pick(string name, string choice)
    {
        var target = Target(name);
        if (target is DatePicker or TimePicker) return Type(name, choice);
        if (target is Picker picker)
        {
            var i = Index(picker.Items.Cast<object>().ToList(), choice, o => o?.ToString());
            if (i < 0) return $"\"{choice}\" is not in {name}";
            picker.SelectedIndex = i;
            return $"picked {picker.Items[i]} in {name}";
        }
        var type = target.GetType();
        var items = (type.GetProperty("ItemsSource")?.GetValue(target) as IEnumerable)?.Cast<object>().ToList();
        if (items == null) return $"\"{name}\" offers nothing to pick";
        var member = type.GetProperty("DisplayMember")?.GetValue(target) as string;
        var index = Index(items, choice, o => member == null ? o?.ToString() : o?.GetType().GetProperty(member)?.GetValue(o)?.ToString());
        if (index < 0) return $"\"{choice}\" is not in {name}";
        if (type.GetProperty("SelectedIndex") is { CanWrite: true } si) si.SetValue(target, index);
        else type.GetProperty("SelectedItem")?.SetValue(target, items[index]);
        return $"picked {choice} in {name}";
    }

    static int Index(List<object> items, string choice, Func<object, string> text)
    {
        var i = items.FindIndex(o => text(o) == choice);
        if (i < 0) i = items.FindIndex(o => string.Equals(text(o), choice, StringComparison.OrdinalIgnoreCase));
        if (i < 0 && int.TryParse(choice, out var n) && n >= 0 && n < items.Count) i = n;
        return i;
    }

    /// <summary>The back button: a modal page closes, a flyout closes, a navigation stack pops.</summary>
    public string Back()
    {
        if (window.Navigation.ModalStack.LastOrDefault() is { } modal)
        {
            if (!modal.SendBackButtonPressed()) _ = window.Navigation.PopModalAsync();
            return "back";
        }
        if (Flyout is { IsPresented: true } f) { f.IsPresented = false; return "back"; }
        // When the back press is not handled, only this message is returned. No lifecycle calls
        // are made, so the app stays open and in front, unlike a real back press that closes it.
        return window.Page?.SendBackButtonPressed() == true ? "back" : "back leaves the app";
    }
}
