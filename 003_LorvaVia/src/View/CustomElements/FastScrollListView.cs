using Microsoft.Maui.Controls;

namespace LorvaVia.View.CustomElements
{
    /// <summary>
    /// List view for long lists; on a phone its platform shows the fast-scroll thumb.
    /// </summary>
    public class FastScrollListView : ListView
    {
    }
}
