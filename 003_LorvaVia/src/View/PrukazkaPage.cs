/*
 * Fetches the card from the web service only while the current person's IsPrukaz flag is unset,
 * then caches it and sets the flag. Later visits build the rows from the cache. The rows are
 * read-only and cannot be selected.
 */
using LorvaVia.Model;
using LorvaVia.Model.Responses;
using LorvaVia.ViewResources;
using Res = LorvaVia.Properties.Resources;

namespace LorvaVia.View;

/// <summary>
/// The insurance card of the current person: loaded once per person into App.InMemory.Prukaz and
/// shown field by field. A refused load leaves the page empty (the service's message is shown by
/// the web service call).
/// </summary>
public class PrukazkaPage : ContentPage
{
    readonly ListView lstPrukaz;

    public PrukazkaPage()
    {
        Title = Res.InsuranceCard;
        Resources.MergedDictionaries.Add(new MainStyles());
        this.SetDynamicResource(BackgroundColorProperty, "WhiteColor");

        lstPrukaz = new ListView { HasUnevenRows = true, SelectionMode = ListViewSelectionMode.None };
        lstPrukaz.SetDynamicResource(StyleProperty, "ListViewDetailStyle");
        Content = lstPrukaz;

        // Dispatched so that the load starts after the constructor returns.
        Dispatcher.Dispatch(LoadPrukaz);
    }

    private async void LoadPrukaz()
    {
        if (!App.Users.Current.Exists.IsPrukaz)
        {
            var result = await new WebService.WebService().WsPrukazPojistence(App.Users.Current.userId);
            // A failed or empty answer leaves the flag unset, so the next opening tries again.
            if (result.resultCode != ErrorCode.Ok || result.prukaz == null)
                return;

            App.InMemory.Prukaz = result.prukaz;
            App.Users.Current.Exists.IsPrukaz = true;
        }

        var prukaz = App.InMemory.Prukaz;
        // Dates use the dd.MM.yyyy format. Names join the titles before or after them, and Trim
        // drops the space a missing title leaves, so a surname with an empty titulZa shows as the
        // surname alone.
        lstPrukaz.ItemsSource = new List<ReadOnlyModel>
        {
            new(Res.Type, prukaz.typPrukazu),
            new(Res.LastName, $"{prukaz.prijmeni} {prukaz.titulZa}".Trim()),
            new(Res.FirstName, $"{prukaz.titulPred} {prukaz.jmeno}".Trim()),
            new(Res.BirthDate, prukaz.datumNarozeni.ToString("dd.MM.yyyy")),
            new(Res.PersonalIdentificationNumber, prukaz.rodneCislo),
            new("Kód instituce", prukaz.kodInstituce),
            new(Res.EHIC, prukaz.cisloPrukazu),
            new(Res.DateFrom, prukaz.platnostOd.ToString("dd.MM.yyyy")),
            new(Res.DateTo, prukaz.platnostDo.ToString("dd.MM.yyyy")),
            new(Res.PublicationDate, prukaz.datumVydani.ToString("dd.MM.yyyy")),
            new("Rozsah péče", prukaz.rozsahPece),
        };
    }
}
