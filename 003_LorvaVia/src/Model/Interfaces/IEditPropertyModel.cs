namespace LorvaVia.Model.Interfaces
{
    /// <summary>
    /// Edit rows that carry the name of the edited property and its value.
    /// </summary>
    public interface IEditPropertyModel
    {
        string PropertyName { get; set; }
        object Value { get; set; }
    }
}
