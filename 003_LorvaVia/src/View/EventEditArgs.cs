/*
 * Pairs a property name with an untyped value; both are settable and default to null.
 */
namespace LorvaVia.View
{
    public class EventEditArgs
    {
        /// <summary>
        /// Typed as object, so readers must cast it themselves.
        /// </summary>
        public object Value { get; set; }
        public string PropertyName { get; set; }
    }
}
