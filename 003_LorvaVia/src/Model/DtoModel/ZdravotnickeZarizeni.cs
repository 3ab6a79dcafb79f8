/*
 * Data object with string fields plus a nested Adresa and OrdinacniHodiny, both null unless set.
 */
namespace LorvaVia.Model.DtoModel
{
    public class ZdravotnickeZarizeni
    {
        public string nazev { get; set; }
        public string telefon { get; set; }
        public string identifikacniCislo { get; set; }
        public string identifikacniCisloPracoviste { get; set; }
        public string email { get; set; }
        public Adresa adresa { get; set; }
        public OrdinacniHodiny  ordinacniHodiny { get; set; }
    }
}
