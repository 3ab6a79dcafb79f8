/*
 * Declares an empty service class whose only member is a parameterless constructor.
 */
namespace LorvaVia.Services
{
    public class PlanovaniUdalostiService
    {
        public PlanovaniUdalostiService()
        {
        }
    }
}
