/*
 * Flattens five account item types into one summary row with facility, amount, date, service and
 * specialty. Hospital and spa stays use the end of care as their date and a fixed resource text
 * for both service and specialty. Medicine items set IsLekarna and NazevLP and leave service and
 * specialty empty.
 */
using LorvaVia.Model.DtoModel;
using LorvaVia.Properties;

namespace LorvaVia.Model;

public class SummaryItemModel
{
    public string NazevZarizeni { get; set; }
    /// <summary>
    /// Nullable, but each constructor assigns it from the source item's amount.
    /// </summary>
    public decimal? Castka { get; set; }
    public string NazevOdbornosti { get; set; }
    public DateTime PeceDatum { get; set; }
    public string Vykon { get; set; }
    public bool IsLekarna { get; set; }
    /// <summary>
    /// Defaults to an empty string, so rows built from non-medicine items hold "" rather than null.
    /// </summary>
    public string NazevLP { get; set; } = "";

    public SummaryItemModel(Hospitalizace item)
    {
        this.NazevZarizeni = item.nazevZarizeni;
        this.Castka = item.castka;
        this.PeceDatum = item.peceDo;
        this.Vykon = Resources.Hospitalization;
        this.NazevOdbornosti = Resources.Hospitalization;
    }

    public SummaryItemModel(AmbulanceDoprava item)
    {
        this.NazevZarizeni = item.nazevZarizeni;
        this.Castka = item.castka;
        this.PeceDatum = item.peceDatum;
        this.Vykon = item.nazevVykonu;
        // Capitalizes only the first character using current-culture rules, so "odbornost 1"
        // becomes "Odbornost 1". A null or empty name gives an empty string.
        NazevOdbornosti = string.IsNullOrEmpty(item.odbornostNazev) ? "" : char.ToUpper(item.odbornostNazev[0]) + item.odbornostNazev.Substring(1);
    }

    public SummaryItemModel(Lazne item)
    {
        this.NazevZarizeni = item.nazevZarizeni;
        this.Castka = item.castkaCelkem;
        this.PeceDatum = item.peceDo;
        this.Vykon = Resources.Spa;
        this.NazevOdbornosti = Resources.Spa;
    }

    public SummaryItemModel(LecivePripravky item)
    {
        this.NazevZarizeni = item.nazevZarizeni;
        this.Castka = item.castka;
        this.PeceDatum = item.datumVydani;
        this.Vykon = "";
        this.NazevOdbornosti = "";
        IsLekarna = true;
        this.NazevLP = item.nazevLP;
    }

    public SummaryItemModel(Leky item)
    {
        this.NazevZarizeni = item.nazevZarizeni;
        this.Castka = item.castka;
        this.PeceDatum = item.datumVydani;
        this.Vykon = "";
        this.NazevOdbornosti = "";
        IsLekarna = true;
        this.NazevLP = item.nazevLP;
    }
}
