/*
 * Spa care record for the personal account list. peceOd is its date and castkaCelkem its amount.
 * The description shows the care range and then the formatted amount.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;

namespace LorvaVia.Model.DtoModel
{
    public class Lazne : BaseOsobniUcetItem
    {
        public DateTime peceOd { get; set; }
        public DateTime peceDo { get; set; }
        public decimal castkaCelkem { get; set; }
        public override string GetDescription => $"{peceOd.ToString("dd.MM.yyyy")} - {peceDo.ToString("dd.MM.yyyy")}: {castkaCelkem.ToCzCurrency()}"; 
        public override DateTime GetDatum => peceOd;
        public override decimal GetCastka => castkaCelkem;

    }
}
