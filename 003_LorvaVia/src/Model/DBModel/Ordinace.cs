/*
 * SQLite table of offices whose Id is assigned by the importer. adresaId links the one-to-one
 * address and lekarVOkoliId links the owning doctor, and dny and adresa cascade through
 * SQLiteNetExtensions.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;

namespace LorvaVia.Model.DBModel
{
    public class Ordinace
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int cislo { get; set; }
        public string nazev { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.All)]
      public List<Dny> dny { get; set; }

        [ForeignKey(typeof(Adresa))]
        public int adresaId { get; set; }
        [OneToOne(CascadeOperations = CascadeOperation.All)]
        public Adresa adresa { get; set; }
        [ForeignKey(typeof(LekarVOkoli))]
        public int lekarVOkoliId { get; set; }
    }
}
