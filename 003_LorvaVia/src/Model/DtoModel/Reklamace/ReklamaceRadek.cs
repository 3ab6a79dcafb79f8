/*
 * One row of a Reklamace, with code, name, price, count and a date kept as a string.
 */
namespace LorvaVia.Model.DtoModel.Reklamace
{
    public class ReklamaceRadek
    {
        public string kod { get; set; }
        public string nazev { get; set; }
        public decimal cena { get; set; }
        public string datum { get; set; }
        public decimal pocet { get; set; }
    }
}
