/*
 * Read-only title and description strings plus a settable IsEnabled flag.
 */
namespace LorvaVia.Model.Interfaces
{
    public interface IReadOnlyModel
    {
        string GetTitle { get; }
        string GetDescription { get; }

        bool IsEnabled { get; set; }
    }
}
