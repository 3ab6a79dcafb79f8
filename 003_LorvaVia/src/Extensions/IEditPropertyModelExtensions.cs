/*
 * Turns any object into a list of EditPropertyModel, one per public property whose name is not
 * also a property name of IReadOnlyModel or IDbModel. Each entry carries the property's current
 * value and whether its name is in the disabled list.
 */
using System.Reflection;
using LorvaVia.Model;
using LorvaVia.Model.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace LorvaVia.Extensions
{
    public static class IEditPropertyModelExtensions
    {
        public static List<EditPropertyModel> ToEditPropertyModel(this object item,params string[] disabled)
        {
            var interfaceProperties = typeof(IReadOnlyModel).GetProperties().Select(x => x.Name)
                .Concat(typeof(IDbModel).GetProperties().Select(x => x.Name));

            // Properties are matched by name alone, so a property is left out even when it only
            // shares its name with an interface property.
            var editableProperties = item.GetType().GetProperties().Where(x=>!interfaceProperties.Contains(x.Name));
            var editPropertyModelList = new List<EditPropertyModel>();
            foreach (var prop in editableProperties)
            {
                editPropertyModelList.Add(new EditPropertyModel(prop.Name, prop.GetValue(item), prop.Name, disabled.Contains(prop.Name)));

            }
            return editPropertyModelList;
        }
    }
}
