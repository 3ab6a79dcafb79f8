/*
 * Contract with one parameterless Get method that returns a string.
 */
namespace LorvaVia.DependencyService
{
    public interface IBaseUrl
    {
        string Get();
    }
}
