/*
 * Read-only row shown in detail lists, with a title, a detail string, an optional icon and ID, and
 * flags for enabled and copyable. Each constructor sets IsEnabled = !disabled, so rows are enabled
 * unless told otherwise.
 */
using LorvaVia.Model.Base;
using LorvaVia.Model.Interfaces;
namespace LorvaVia.Model;

public class ReadOnlyModel : BaseModel, IReadOnlyModel
{
    public ReadOnlyModel(bool disabled = false)
    {
        IsEnabled = !disabled;
    }

    public ReadOnlyModel(string title, bool disabled = false)
    {
        Title = title;
        IsEnabled = !disabled;
    }

    /// <summary>
    /// A null value leaves Detail null, and any other value is stored as its ToString text; for
    /// example, 42 becomes "42".
    /// </summary>
    public ReadOnlyModel(string title, object value, bool disabled = false)
    {
        Title = title;
        Detail = value is null ? null : value.ToString();
        IsEnabled = !disabled;
    }

    /// <summary>
    /// This is the only constructor that can clear IsCopyable. With two string arguments,
    /// ReadOnlyModel("a", "b") picks this overload over the object one, because string to string is
    /// the better conversion.
    /// </summary>
    public ReadOnlyModel(string title, string detail, bool disabled = false, bool isCopyable = true)
    {
        Title = title;
        Detail = detail;
        IsEnabled = !disabled;
        IsCopyable = isCopyable;
    }

    public ReadOnlyModel(string title, string detail, bool disabled, int identificator)
    {
        Title = title;
        Detail = detail;
        IsEnabled = !disabled;
        ID = identificator;
    }

    public ReadOnlyModel(string title, string detail, bool disabled, int identificator, string iconSource)
    {
        Title = title;
        Detail = detail;
        IsEnabled = !disabled;
        ID = identificator;
        IconSource = iconSource;
    }

    public string Title { get; set; }
    public string Detail { get; set; }
    public string IconSource { get; set; }
    public string Date { get; set; }
    public string GetTitle => Title;
    public string GetDescription => Detail;
    /// <summary>
    /// Declared with new, so it hides the inherited IsEnabled. The constructors set this one, and
    /// code reading through a BaseModel reference does not see it.
    /// </summary>
    public new bool IsEnabled { get; set; }
    public int ID { get; set; }
    public bool IsCopyable { get; set; } = true;
    public string GetIconSource => IconSource;
    /// <summary>
    /// An empty string still counts as an icon, and only null gives false.
    /// </summary>
    public bool HasIcon => this.IconSource != null;
}
