/*
 * Foreign care record shown as a read-only model. The country becomes the title and the care type
 * becomes the description, while datum and castka are carried only as data.
 */
using System;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class PeceVZahranici : IReadOnlyModel
    {
        public string Id { get; set; }
        public DateTime datum { get; set; }
        public string zeme { get; set; }
        public string typ { get; set; }
        public decimal castka { get; set; }

        public string GetTitle => zeme;

        public string GetDescription => typ;

        public bool IsEnabled { get; set; }
    }
}
