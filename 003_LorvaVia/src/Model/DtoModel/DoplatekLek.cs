/*
 * Medicine surcharge record for the personal account list. datumVydani is the item's date,
 * castkaCelkem is its amount, and the description text combines the two.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;

namespace LorvaVia.Model.DtoModel
{
    public class DoplatekLek: BaseOsobniUcetItem
    {
        public DateTime datumVydani { get; set; }
        public decimal mnozstviLP { get; set; }
        public decimal castkaCelkem { get; set; }
        public override string GetDescription => datumVydani.ToString("dd.MM.yyyy") + " - " + castkaCelkem.ToCzCurrency();
        public override DateTime GetDatum => datumVydani;
        public override decimal GetCastka => castkaCelkem;
    }
}
