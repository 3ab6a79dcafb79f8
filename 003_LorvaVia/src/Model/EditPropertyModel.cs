/*
 * Editable row that keeps the name of the property it edits and the raw value, alongside the
 * display text that ReadOnlyModel derives from that value.
 */
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model;
public class EditPropertyModel : EditModel, IEditPropertyModel
{
    public string PropertyName { get; set; }
    public object Value { get; set; }

    public EditPropertyModel(bool disabled = false) : base(disabled)
    {
    }

    /// <summary>
    /// The property name doubles as the row title, and the guid is passed as null, so Guid stays
    /// null. Value keeps the original object while the base stores its ToString text in Detail; for
    /// example, 42 stays an int here and becomes "42" there.
    /// </summary>
    public EditPropertyModel(string propertyName, object value, bool disabled = false) : base(null, propertyName, value, disabled)
    {
        this.PropertyName = propertyName;
        this.Value = value;
    }

    public EditPropertyModel(string guid, string propertyName, object value, bool disabled = false) : base(guid, propertyName, value, disabled)
    {
        this.PropertyName = propertyName;
        this.Value = value;
    }

    /// <summary>
    /// Works like the two-argument form but takes a separate title. A string third argument selects
    /// this overload over the one taking a bool.
    /// </summary>
    public EditPropertyModel(string propertyName, object value, string title, bool disabled = false) : base(null, title, value, disabled)
    {
        this.PropertyName = propertyName;
        this.Value = value;
    }

    public EditPropertyModel(string guid, string propertyName, object value, string title, bool disabled = false) : base(guid, title, value, disabled)
    {
        this.PropertyName = propertyName;
        this.Value = value;
    }
}
