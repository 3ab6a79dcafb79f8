/*
 * SQLite table of doctors filled by ImportFacilities, with address and GPS fields copied from the
 * CSV, a cascading list of offices, and two links to OsetrujiciLekariUzivatele.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;

namespace LorvaVia.Model.DBModel
{
    /// <summary>
    /// Model pro ulozeni dat o nejblizsich lekarich
    /// </summary>
  public  class LekarVOkoli
    {
        /// <summary>
        /// SQLite assigns this id on insert, and the importer copies it into each office's
        /// lekarVOkoliId afterwards.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        /// <summary>
        /// Numeric fields imported from the CSV hold -1 when the column was missing or unparsable.
        /// </summary>
        public int kategorie { get; set; }
        public int ico { get; set; }
        public string nazev1 { get; set; }
        public string nazev2 { get; set; }
        public int icz { get; set; }
        public int idZZ { get; set; }
        public int idAdresa { get; set; }
        public string ulice { get; set; }
        public int cisloPopisne { get; set; }
        public int cisloOrientacni { get; set; }      
        public int psc { get; set; }
        public string obec { get; set; }
        public string telefon { get; set; }
        public double latit { get; set; }
        public double longit { get; set; }
        /// <summary>
        /// The import does not set this field.
        /// </summary>
        public double distance { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Ordinace> ordinace { get; set; }

        /// <summary>
        /// osetrujiciLekariIdPridani backs the lekari list of OsetrujiciLekariUzivatele, and
        /// osetrujiciLekariIdSmazani backs its odebraniLekari list.
        /// </summary>
        [ForeignKey(typeof(OsetrujiciLekariUzivatele))]
        public int osetrujiciLekariIdPridani { get; set; }
        [ForeignKey(typeof(OsetrujiciLekariUzivatele))]
        public int osetrujiciLekariIdSmazani { get; set; }

    }
}
