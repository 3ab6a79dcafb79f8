using Microsoft.Maui.Controls;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// List view whose Android handler does not highlight the tapped row.
    /// </summary>
    public class NonSelectableListView : ListView
    {
    }
}
