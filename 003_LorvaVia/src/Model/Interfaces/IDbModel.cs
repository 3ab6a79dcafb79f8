/*
 * Contract requiring a readable and writable string Guid property.
 */
namespace LorvaVia.Model.Interfaces
{
    public interface IDbModel
    {
        string Guid { get; set; }
    }
}
