/*
 * Capitation record covering a date range, for the personal account list. datumOd is its date and
 * castkaCelkem its amount. The description shows the range and then the formatted amount.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;

namespace LorvaVia.Model.DtoModel
{
    public class Kapitace:BaseOsobniUcetItem
    {
        public DateTime datumOd { get; set; }
        public DateTime datumDo { get; set; }
        public decimal castkaCelkem { get; set; }
        public override string GetDescription => $"{datumOd.ToString("dd.MM.yyyy")} - {datumDo.ToString("dd.MM.yyyy")}: {castkaCelkem.ToCzCurrency()}"; 
        public override DateTime GetDatum => datumOd;
        public override decimal GetCastka => castkaCelkem;
    }
}
