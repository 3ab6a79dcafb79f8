// The stand-in phone (host of the app): the screen. A renderer that draws nothing: every element
// of the window gets a handler without a platform view, stack navigation is answered at once, and
// the app's dialogs are shown through the keyed services MAUI reads from the window's context.
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace PhoneHost;

/// <summary>The handler of every view: no platform view; navigation, scrolling and giving up the focus finish at once.</summary>
sealed class NullViewHandler : ViewHandler<IView, object>
{
    static readonly PropertyMapper<IView, NullViewHandler> Properties = new();
    static readonly CommandMapper<IView, NullViewHandler> Commands = new()
    {
        [nameof(IStackNavigation.RequestNavigation)] = (h, v, a) =>
            h.Dispatcher().Dispatch(() => ((IStackNavigation)v).NavigationFinished(((NavigationRequest)a).NavigationStack)),
        [nameof(IScrollView.RequestScrollTo)] = (h, v, a) => ((IScrollView)v).ScrollFinished(),
        [nameof(IView.Unfocus)] = (h, v, a) => v.IsFocused = false,
    };

    public NullViewHandler() : base(Properties, Commands) { }
    protected override object CreatePlatformView() => new object();
    IDispatcher Dispatcher() => MauiContext.Services.GetRequiredService<IDispatcher>();
}

/// <summary>
/// A web view's handler: it draws and loads nothing; the phone notes the address (or the HTML's
/// text) the web view is given, and the navigation ends at once.
/// </summary>
sealed class NullWebViewHandler : ViewHandler<IWebView, object>, IWebViewDelegate
{
    static readonly PropertyMapper<IWebView, NullWebViewHandler> Properties = new()
    {
        [nameof(IWebView.Source)] = (h, v) => v.Source?.Load(h),
    };

    public NullWebViewHandler() : base(Properties) { }
    protected override object CreatePlatformView() => new object();

    public void LoadUrl(string url) => Loaded("web view: " + url, url);

    /// <summary>The HTML is noted as the text it shows (no tags, styles or scripts).</summary>
    public void LoadHtml(string html, string baseUrl)
    {
        var text = Regex.Replace(html ?? "", @"<(style|script)\b.*?</\1>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        Loaded("web view html: " + Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " ").Trim(), baseUrl);
    }

    void Loaded(string note, string url)
    {
        Phone.Current?.Note(note);
        var view = VirtualView;
        MauiContext.Services.GetRequiredService<IDispatcher>().Dispatch(() =>
            view.Navigated(WebNavigationEvent.NewPage, url, WebNavigationResult.Success));
    }
}

sealed class NullElementHandler<T> : ElementHandler<T, object> where T : class, IElement
{
    public NullElementHandler() : base(new PropertyMapper<T, NullElementHandler<T>>()) { }
    protected override object CreatePlatformElement() => new object();
}

/// <summary>A dialog the app showed; the finger answers it with one of its buttons.</summary>
public sealed class Dialog
{
    readonly TaskCompletionSource<string> answer = new(TaskCreationOptions.RunContinuationsAsynchronously);
    public string Kind { get; init; }
    public string Title { get; init; }
    public string Message { get; init; }
    public IReadOnlyList<string> Buttons { get; init; }
    public string Answer { get; private set; }
    public bool Pending => !answer.Task.IsCompleted;
    internal Task<string> Answered => answer.Task;
    internal void Give(string text) { Answer = text; answer.TrySetResult(text); }
    public override string ToString() =>
        $"dialog: {Title}{(string.IsNullOrEmpty(Message) ? "" : " — " + Message)} [{string.Join(" | ", Buttons)}]{(Pending ? "" : " -> " + Answer)}";
}

/// <summary>The window's services: the app's, plus the dialog answers MAUI asks for by key.</summary>
sealed class ScreenServices(IServiceProvider app, Screen screen) : IServiceProvider, IKeyedServiceProvider
{
    public object GetService(Type serviceType) => app.GetService(serviceType);
    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"no {serviceType} for {serviceKey}");

    public object GetKeyedService(Type serviceType, object serviceKey) => serviceKey switch
    {
        "Microsoft.Maui.Controls.DisplayAlert" when serviceType == typeof(Func<Page, AlertArguments, Task<bool>>) =>
            (Func<Page, AlertArguments, Task<bool>>)(async (page, a) =>
                await screen.Show("alert", a.Title, a.Message, [a.Accept, a.Cancel]) == a.Accept && a.Accept != null),
        "Microsoft.Maui.Controls.DisplayActionSheet" when serviceType == typeof(Func<Page, ActionSheetArguments, Task<string>>) =>
            (Func<Page, ActionSheetArguments, Task<string>>)((page, a) =>
                screen.Show("sheet", a.Title, null, [.. a.Buttons ?? [], a.Destruction, a.Cancel])),
        "Microsoft.Maui.Controls.DisplayPrompt" when serviceType == typeof(Func<Page, PromptArguments, Task<string>>) =>
            (Func<Page, PromptArguments, Task<string>>)(async (page, a) =>
            {
                var text = await screen.Show("prompt", a.Title, a.Message, [a.Accept, a.Cancel], a.InitialValue);
                return text == a.Cancel ? null : text == a.Accept ? a.InitialValue ?? "" : text;
            }),
        _ => (app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
    };
}

/// <summary>Named font sizes as Android gives them.</summary>
public sealed class PhoneFontSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
        NamedSize.Body => 16, NamedSize.Caption => 12, NamedSize.Header => 96, NamedSize.Subtitle => 16,
        NamedSize.Title => 24, _ => 14,
    };
}

public sealed class Screen
{
    readonly List<Dialog> dialogs = new();
    public Action<string> Print = Console.WriteLine;
    public IMauiContext Context { get; }
    public IReadOnlyList<Dialog> Dialogs { get { lock (dialogs) return dialogs.ToList(); } }
    public Dialog TopDialog { get { lock (dialogs) return dialogs.LastOrDefault(d => d.Pending); } }

    public Screen(IServiceProvider appServices)
    {
        Context = new MauiContext(new ScreenServices(appServices, this));
        Microsoft.Maui.Controls.DependencyService.Register<IFontNamedSizeService, PhoneFontSizes>();
    }

    internal Task<string> Show(string kind, string title, string message, IEnumerable<string> buttons, string text = null)
    {
        var d = new Dialog { Kind = kind, Title = title, Message = message, Buttons = buttons.Where(b => b != null).ToList() };
        lock (dialogs) dialogs.Add(d);
        Print(d.ToString());
        return d.Answered;
    }

    /// <summary>Puts the app's window on the screen: every element gets a handler as it is added.</summary>
    public void Attach(Application app, Window window)
    {
        app.Handler = Handler<IApplication>();
        window.DescendantAdded += (s, e) => Draw(e.Element);
        window.Handler = Handler<IWindow>();
        Draw(window);
    }

    IElementHandler Handler<T>() where T : class, IElement
    {
        var h = new NullElementHandler<T>();
        h.SetMauiContext(Context);
        return h;
    }

    void Draw(Element element)
    {
        if (element is VisualElement v && v.Handler == null)
        {
            // A handler the app registers itself (its stand-ins') is used; MAUI's own need a real screen.
            // A view whose Android renderer the phone plays gets the phone's.
            IElementHandler h = null;
            try { h = Context.Handlers.GetHandler(v.GetType()); } catch (Exception) { }
            if (h == null || h.GetType().Assembly.GetName().Name.StartsWith("Microsoft.Maui"))
                h = AppServices.Renderer(v) ?? (v is WebView ? new NullWebViewHandler() : new NullViewHandler());
            h.SetMauiContext(Context);
            v.Handler = (IViewHandler)h;
        }
        foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            Draw(child);
    }
}
