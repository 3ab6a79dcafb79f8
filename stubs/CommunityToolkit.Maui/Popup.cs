// Stand-in for CommunityToolkit.Maui.Views.Popup and PopupExtensions.ShowPopupAsync (NuGet
// CommunityToolkit.Maui): a view shown above a page whose Close(result) completes the task that
// ShowPopupAsync returned. With no screen of its own, an open popup is listed in Popup.OpenPopups
// and announced by Popup.Opened, so the host can show it and close it.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Views;

public class Popup : ContentView, IPopup
{
    static readonly List<Popup> openPopups = new List<Popup>();
    TaskCompletionSource<object> closed;

    /// <summary>Popups shown and not yet closed, the newest last.</summary>
    public static IReadOnlyList<Popup> OpenPopups
    {
        get { lock (openPopups) return openPopups.ToList(); }
    }

    /// <summary>Raised when a popup is shown; the sender is the popup.</summary>
    public static event EventHandler Opened;

    /// <summary>Raised when a popup is closed; the sender is the popup.</summary>
    public static event EventHandler<PopupClosedEventArgs> Closed;

    /// <summary>The page the popup is shown over, while it is open.</summary>
    public Page Owner { get; private set; }

    internal Task<object> Show(Page owner)
    {
        if (closed != null)
            throw new InvalidOperationException("The popup is already shown.");
        closed = new TaskCompletionSource<object>();
        Owner = owner;
        Parent = owner;
        lock (openPopups) openPopups.Add(this);
        Opened?.Invoke(this, EventArgs.Empty);
        return closed.Task;
    }

    public void Close(object result = null)
    {
        var task = closed;
        if (task == null)
            return;
        closed = null;
        lock (openPopups) openPopups.Remove(this);
        Parent = null;
        Owner = null;
        Closed?.Invoke(this, new PopupClosedEventArgs(result));
        task.TrySetResult(result);
    }
}

public class PopupClosedEventArgs : EventArgs
{
    public PopupClosedEventArgs(object result) => Result = result;

    public object Result { get; }
}

public static class PopupExtensions
{
    /// <summary>Shows the popup over the page; the task ends with the result given to Close.</summary>
    public static Task<object> ShowPopupAsync(this Page page, Popup popup) => popup.Show(page);
}
