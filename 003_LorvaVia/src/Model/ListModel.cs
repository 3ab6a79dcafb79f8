/*
 * Simple title-and-detail row for lists. Detail starts as an empty string rather than null, and
 * IsEnabled starts true. No constructor sets Date, so it stays null unless assigned.
 */
namespace LorvaVia.Model;

public class ListModel
{
    public ListModel() { }

    public ListModel(string title, string detail)
    {
        this.Title = title;
        this.Detail = detail;
    }

    public ListModel(long id, string title, string detail)
    {
        this.Id = id;
        this.Title = title;
        this.Detail = detail;
    }

    public long Id { get; set; }
    public string Title { get; set; }
    public string Date { get; set; }
    public string Detail { get; set; } = string.Empty;
    public string GetTitle => Title;

    public string GetDescription => Detail;

    public bool IsEnabled { get; set; } = true;
}
