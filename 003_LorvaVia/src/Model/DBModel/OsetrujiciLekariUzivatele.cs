/*
 * SQLite table keyed by userId that holds two lists of doctors, each resolved through its own
 * foreign key on LekarVOkoli. CascadeRead loads both lists on read, but writes do not cascade into
 * them.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;

namespace LorvaVia.Model.DBModel
{
    public class OsetrujiciLekariUzivatele
    {
        [PrimaryKey]
        public int userId { get; set; }
        [OneToMany(nameof(LekarVOkoli.osetrujiciLekariIdPridani), CascadeOperations = CascadeOperation.CascadeRead)]
        public List<LekarVOkoli> lekari { get; set; }
        [OneToMany(nameof(LekarVOkoli.osetrujiciLekariIdSmazani), CascadeOperations = CascadeOperation.CascadeRead)]
        public List<LekarVOkoli> odebraniLekari { get; set; }
    }
}
