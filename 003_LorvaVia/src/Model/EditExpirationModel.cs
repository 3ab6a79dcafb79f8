/*
 * Adds a date to the editable row model. Each constructor passes the guid, title, value and
 * disabled flag to the matching EditModel constructor and then stores the date. The overload
 * without a date leaves GetDate at default(DateTime), which equals DateTime.MinValue.
 */
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model;

public class EditExpirationModel : EditModel, IExpirationModel
{
    public DateTime GetDate { get; set; }

    public EditExpirationModel(bool disabled = false) : base(disabled)
    {

    }

    public EditExpirationModel(DateTime date, bool disabled = false) : base(disabled)
    {
        this.GetDate = date;
    }

    public EditExpirationModel(DateTime date, string guid, bool disabled = false) : base(guid, disabled)
    {
        this.GetDate = date;
    }

    public EditExpirationModel(DateTime date, string guid, string title, bool disabled = false) : base(guid, title, disabled)
    {
        this.GetDate = date;
    }

    public EditExpirationModel(DateTime date, string guid, string title, object value, bool disabled = false) : base(guid, title, value, disabled)
    {
        this.GetDate = date;
    }
}
