/*
 * SQLite table of office addresses. Id has no AutoIncrement, so the importer supplies it from a
 * counter, and Ordinace.adresaId refers to it.
 */
using SQLite;

namespace LorvaVia.Model.DBModel
{
    public class Adresa
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string ulice { get; set; }
        public int cisloPopisne { get; set; }
        public int cisloOrientacni { get; set; }
        public string obec { get; set; }
        public int psc { get; set; }
    }
}
