/*
 * Medicine record for the personal account list. The title is the product name, the date is
 * datumVydani and the amount is castka.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;

namespace LorvaVia.Model.DtoModel
{
    public class Leky : BaseOsobniUcetItem
    {
        public DateTime datumVydani { get; set; }
        public string lokalizace { get; set; }
        public decimal mnozstvi { get; set; }
        public decimal castka { get; set; }
        public string odbornostKod { get; set; }
        /// <summary>
        /// Returns the inherited nazevZarizeni, not the product name, unlike the same property in
        /// LecivePripravky.
        /// </summary>
        public string GetPopisZaznamu { get { return nazevZarizeni; } }
        public override bool IsNameOfProcedure => true;
        /// <summary>
        /// Overrides the base title with nazevLP, which is inherited from BaseOsobniUcetItem.
        /// </summary>
        public override string GetTitle => nazevLP;
        public override string GetDescription => datumVydani.ToString("dd.MM.yyyy") + " - " + castka.ToCzCurrency();
        public override DateTime GetDatum => datumVydani;
        public override decimal GetCastka => castka;
    }
}
