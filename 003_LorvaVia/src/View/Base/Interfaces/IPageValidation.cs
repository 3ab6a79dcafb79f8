using System.Threading.Tasks;

namespace LorvaVia.View.Base.Interfaces
{
    /// <summary>
    /// Pages with input fields implement this to check them before continuing.
    /// </summary>
    public interface IPageValidation
    {
        /// <summary>
        /// Async kontrola overovacich prvku.
        /// Metoda obsahuje async operace kvuli moznosti dynamicke odezvy
        /// na zmenu nastaveni prvku. Napr.: zmena textu v hlasce.
        /// </summary>
        /// <returns>True - all fields valid.</returns>
        Task<bool> FieldValidation();
    }
}
