/*
 * Hospital stay record for the personal account list. It is dated by the first day of care and
 * priced by the total amount.
 */
using System;
using Newtonsoft.Json;
using LorvaVia.Extensions;
using LorvaVia.Model.Base;

namespace LorvaVia.Model.DtoModel
{
    public class Hospitalizace:BaseOsobniUcetItem
    {
        public string odbornostPracoviste { get; set; }
        public string nazevOdbornosti { get; set; }
        public DateTime peceOd { get; set; }
        public DateTime peceDo { get; set; }
        /// <summary>
        /// The JSON key is castkaCelkem, so the property name castka can change without breaking
        /// deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "castkaCelkem")]
        public decimal castka { get; set; }

        /// <summary>
        /// The result has the shape "dd.MM.yyyy - dd.MM.yyyy: " followed by the amount as
        /// ToCzCurrency formats it.
        /// </summary>
        public override string GetDescription => $"{peceOd.ToString("dd.MM.yyyy")} - {peceDo.ToString("dd.MM.yyyy")}: {castka.ToCzCurrency()}";
        public override DateTime GetDatum => peceOd;
        public override decimal GetCastka => castka;
    }
}
