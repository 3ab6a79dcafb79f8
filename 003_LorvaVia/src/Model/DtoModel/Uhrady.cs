/*
 * IReadOnlyModel item whose title is datumPlatby as dd.MM.yyyy followed by castka from
 * ToCzCurrency; GetDescription returns null, so the item has no description text.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class Uhrady: IReadOnlyModel
    {
       
        public string Id { get; set; }
        public DateTime datumPlatby { get; set; }
        public double castka { get ; set; }

        public string GetTitle => datumPlatby.ToString("dd.MM.yyyy") + " - " + castka.ToCzCurrency();
        public string GetDescription => null;

        public bool IsEnabled { get ; set; }
    }
}
