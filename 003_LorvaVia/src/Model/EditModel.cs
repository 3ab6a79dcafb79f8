/*
 * Adds a Guid string to ReadOnlyModel and implements IDbModel. Each constructor forwards the
 * title, value and disabled flag to the matching base constructor and stores the guid, while the
 * overloads without a guid leave Guid null.
 */
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model;

public class EditModel : ReadOnlyModel, IDbModel
{
    public string Guid { get; set; }

    public EditModel(bool disabled = false) : base(disabled)
    { }

    public EditModel(string guid, bool disabled = false) : base(disabled)
    {
        this.Guid = guid;
    }

    public EditModel(string guid, string title, bool disabled = false) : base(title, disabled)
    {
        this.Guid = guid;
    }

    public EditModel(string guid, string title, object value, bool disabled = false) : base(title, value, disabled)
    {
        this.Guid = guid;
    }
}
