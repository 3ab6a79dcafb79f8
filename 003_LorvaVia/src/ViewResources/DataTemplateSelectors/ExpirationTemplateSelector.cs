/*
 * Picks a data template by comparing an item's expiration date with the current local time.
 */
using LorvaVia.Model.Interfaces;

namespace LorvaVia.ViewResources.DataTemplateSelectors;

public class ExpirationTemplateSelector : DataTemplateSelector
{
    public DataTemplate? ValidTemplate { get; set; }
    public DataTemplate? InvalidTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Items must implement IExpirationModel, or the cast throws.
        var expirationModel = (IExpirationModel)item;
        // A date equal to or later than now counts as valid. Any earlier date selects
        // InvalidTemplate.
        if (expirationModel.GetDate.CompareTo(DateTime.Now) >= 0)
        {
            return ValidTemplate;
        }
        return InvalidTemplate;
    }
}
