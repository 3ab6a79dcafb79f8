using Microsoft.Maui.Controls;

namespace LorvaVia.View.Base
{
    /// <summary>
    /// Pages implement this so localization and defaults can be applied again without reopening the
    /// page.
    /// </summary>
    public interface IBasePage
    {
        /// <summary>
        /// Provede lokalizaci stranky.
        /// </summary>
        void Localize();

        /// <summary>
        /// Nastavi defaultni hodnoty parametrum stranky.
        /// Pouziva se pri asynchronnich operacich, kdy je nutne nastavit default values za behu jine operace.
        /// Napr.: Zmena lokalizace app. Jsou provedny zmeny _nespusti se OnAppearing.
        /// </summary>
        void DefaultValues();
    }
}
