/*
 * Insurance registration form payload, serialized with Newtonsoft.Json. The constructor fills
 * every nested section with an empty object, so callers can assign nested fields directly. A
 * section is left out of the JSON only when it is set back to null, because each section property
 * ignores null values. typPrihlasky starts as "PRIHLASKA". BirthDate,
 * BirthDateLeagalRepresentative and SameAddress are marked JsonIgnore and never reach the JSON;
 * dates travel only as strings inside the nested identification sections.
 */
using System;

namespace LorvaVia.Model.DtoModel
{
    public class PrihlaskaPojistence
    {
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string typPrihlasky { get; set; } = "PRIHLASKA";

        /// <summary>
        /// Without these instances, a caller assigning for example zakladniIdentifikace.jmeno would
        /// hit a null reference. As a result, a section left empty serializes as an object whose
        /// own properties are null.
        /// </summary>
        public PrihlaskaPojistence()
        {
            zakladniIdentifikace = new ZakladniIdentifikace();
            adresaTrvalaDalsiUdaje = new AdresaTrvalaDalsiUdaje();
            zakonnyZastupce = new ZakonnyZastupce();
            adresaKontaktniDalsiUdaje = new AdresaKontaktniDalsiUdaje();
            dosavadniPojistovna = new DosavadniPojistovna();
            kategorie = new Kategorie();
        }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ZakladniIdentifikace zakladniIdentifikace { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AdresaTrvalaDalsiUdaje adresaTrvalaDalsiUdaje { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ZakonnyZastupce zakonnyZastupce { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AdresaKontaktniDalsiUdaje adresaKontaktniDalsiUdaje { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Kategorie kategorie { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DosavadniPojistovna dosavadniPojistovna { get; set; }

        /// <summary>
        /// Unlike BirthDateLeagalRepresentative, this date is nullable, so an unset date can be
        /// told apart from a set one. Nothing in this class copies it into
        /// zakladniIdentifikace.datumNarozeni.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime? BirthDate { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public DateTime BirthDateLeagalRepresentative { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool SameAddress { get; set; }
    }

    public class ZakladniIdentifikace
    {
        public string prijmeni { get; set; }
        public string jmeno { get; set; }
        public string datumNarozeni { get; set; }
        public string cisloPojistence { get; set; }
    }

    public class AdresaTrvalaDalsiUdaje
    {
        public Adresa adresa { get; set; }
        public string pohlavi { get; set; }
    }

    public class AdresaKontaktniDalsiUdaje
    {
        public Adresa adresa { get; set; }
        public string telefon { get; set; }
        public string email { get; set; }
    }

    public class DosavadniPojistovna
    {
        public int kod { get; set; }
        public string nazev { get; set; }
    }

    /// <summary>
    /// DatumPodpis is not a property of PrihlaskaPojistence, so it is not serialized as part of the
    /// form.
    /// </summary>
    public class DatumPodpis
    {
        public string souhlasGdpr { get; set; }
        public string zmenaPlatnaOd { get; set; }
        public int pocetListuPriloh { get; set; }
        public string vyplnenoDne { get; set; }
    }

    public class ZakonnyZastupce
    {
        public string prijmeni { get; set; }
        public string jmeno { get; set; }
        public string datumNarozeni { get; set; }
        public string cisloPojistence { get; set; }
    }

    public class KatStat
    {
        public string pismenoStatKat { get; set; } = "K";
    }
}
