/*
 * Plain postal address record holding street, house number, municipality and postal code as
 * strings.
 */
namespace LorvaVia.Model.DtoModel
{
    public class Adresa
    {
        public string ulice { get; set; }
        public string cisloPopisneOrientacni { get; set; }
        public string obec { get; set; }
        public string psc { get; set; }
    }
}
