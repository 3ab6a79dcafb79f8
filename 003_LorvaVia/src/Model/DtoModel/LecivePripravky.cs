/*
 * Medicinal product record for the personal account list. It is dated by datumVydani and priced by
 * castka, and the description text combines both.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;


namespace LorvaVia.Model.DtoModel
{
    public class LecivePripravky : BaseOsobniUcetItem
    {
        public DateTime datumVydani { get; set; }
        public string lokalizace { get; set; }
        public decimal mnozstvi { get; set; }
        public decimal castka { get; set; }
        public string odbornostKod { get; set; }
        /// <summary>
        /// nazevLP is not declared in this class, so it comes from BaseOsobniUcetItem. This is a
        /// plain property, not an override.
        /// </summary>
        public string GetPopisZaznamu { get { return nazevLP; } }
        public override bool IsNameOfProcedure => true;
        public override string GetDescription => datumVydani.ToString("dd.MM.yyyy") + " - " + castka.ToCzCurrency();
        public override DateTime GetDatum => datumVydani;
        public override decimal GetCastka => castka;
    }
}
