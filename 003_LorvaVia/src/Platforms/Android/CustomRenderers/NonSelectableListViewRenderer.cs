/*
 * Turns off item selection on the native list behind a ListView, so the list keeps no checked
 * rows. It also makes the scrolling cache colour transparent.
 */
using Android.Content;
using Android.Widget;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Controls.Platform;

namespace LorvaVia.Platforms.Android.CustomRenderers;

public class NonSelectableListViewRenderer : Microsoft.Maui.Controls.Handlers.Compatibility.ListViewRenderer
{
    public NonSelectableListViewRenderer(Context context) : base(context) { }

    protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.ListView> e)
    {
        base.OnElementChanged(e);
        if (Control != null && e.NewElement != null)
        {
            Control.ChoiceMode = ChoiceMode.None;
            Control.Selected = false;
            // With a transparent cache colour hint, scrolled rows are drawn over whatever lies
            // behind the list instead of over a solid fill.
            Control.CacheColorHint = global::Android.Graphics.Color.Transparent;
        }
    }
}
