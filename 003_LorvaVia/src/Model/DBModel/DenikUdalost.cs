/*
 * SQLite table keyed by a GUID string that is generated for each new instance; Stav starts at -1
 * until it is set.
 */
using System;
using SQLite;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DBModel
{
    public class DenikUdalost : IDbModel
    {
        [PrimaryKey]
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();
        public int Stav { get; set; }= -1;
        public string EventID { get; set; }
        public string Nazev { get; set; }
        public string Poznamka { get; set; }
        public DateTimeOffset Datum { get; set; }
    }
}
