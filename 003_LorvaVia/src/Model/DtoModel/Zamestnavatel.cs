/*
 * Plain data object with two string fields, identifikacniCislo and nazev.
 */
namespace LorvaVia.Model.DtoModel
{
    public class Zamestnavatel
    {
        public string identifikacniCislo { get; set; }
        public string nazev { get; set; }
    }
}
