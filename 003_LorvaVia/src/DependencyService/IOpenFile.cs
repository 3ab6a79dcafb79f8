/*
 * Contract with one method that takes a file path to open.
 */
namespace LorvaVia.DependencyService
{
    public interface IOpenFile
    {
        void Open(string filePath);
    }
}
