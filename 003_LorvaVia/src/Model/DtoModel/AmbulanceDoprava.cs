/*
 * Ambulance transport record for the personal account list: it feeds its date and amount to the
 * BaseOsobniUcetItem overrides and also exposes the procedure name on its own.
 */
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;


namespace LorvaVia.Model.DtoModel
{
    public class AmbulanceDoprava:BaseOsobniUcetItem
    {
        public string kodOdbornostiPracoviste { get; set; }
        public string kodVykonu { get; set; }
        public string odbornostNazev { get; set; }
        public DateTime peceDatum { get; set; }
        public string nazevVykonu { get; set; }
        public string lokalizace { get; set; }
        public decimal mnozstvi { get; set; }
        public decimal castka { get; set; }
        /// <summary>
        /// This is not an override. It returns nazevVykonu directly, so it is null whenever the
        /// procedure name was not supplied.
        /// </summary>
        public string GetPopisZaznamu { get { return nazevVykonu; } }
        public override bool IsNameOfProcedure => true;
        /// <summary>
        /// The text is the date as day.month.year, then " - ", then castka as ToCzCurrency formats
        /// it. A zero amount is still shown.
        /// </summary>
        public override string GetDescription => peceDatum.ToString("dd.MM.yyyy") + " - " + castka.ToCzCurrency();
        public override DateTime GetDatum => peceDatum;
        public override decimal GetCastka => castka;
    }
}
