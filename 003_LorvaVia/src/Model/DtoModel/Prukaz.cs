/*
 * Data object with holder names, titles, identifiers and several dates. The DateTime members are
 * not nullable, so an unset date is DateTime.MinValue.
 */
namespace LorvaVia.Model.DtoModel
{
    public class Prukaz
    {
        public string typPrukazu { get; set; }
        public string jmeno { get; set; }
        public string prijmeni { get; set; }
        public string titulPred { get; set; }
        public string titulZa { get; set; }
        public DateTime datumNarozeni { get; set; }
        public string rodneCislo { get; set; }
        public string kodInstituce { get; set; }
        public string cisloPrukazu { get; set; }
        public DateTime platnostOd { get; set; }
        public DateTime platnostDo { get; set; }
        public DateTime datumVydani { get; set; }
        public string rozsahPece { get; set; }

    }
}
