/*
 * SQLite table keyed by a GUID string generated for each new instance. Pohlavi is nullable, so it
 * can hold no value as well as true or false.
 */
using SQLite;
using System;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DBModel
{
    public class PlanovanaUdalost : IDbModel
    {
       [PrimaryKey]
       public string Guid { get; set; } = System.Guid.NewGuid().ToString();
       public string NazevProcedury { get; set; }
       public int Vek { get; set; }
       public bool? Pohlavi { get; set; }
       public bool Periodicky { get; set; }
       public DateTimeOffset Perioda { get; set; }
       public int Zavaznost { get; set; }
       public int TypProcedury { get; set; }
       public bool Vysledkovy { get; set; }
       public int Vysledek { get; set; }
    }
}
