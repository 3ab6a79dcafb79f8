/*
 * IReadOnlyModel item read from JSON, where nazevProgramu and castkaCelkem map onto
 * nazevPodprogramuRF and castka. The title is nazevPodprogramuRF and the description is castka
 * formatted by ToCzCurrency.
 */
using Newtonsoft.Json;
using System;
using LorvaVia.Extensions;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class Refundance:IReadOnlyModel
    { 


        public string Id { get; set; }

        public DateTime datum { get; set; }
        [JsonProperty(PropertyName = "nazevProgramu")]
        public string nazevPodprogramuRF { get; set; }
        [JsonProperty(PropertyName = "castkaCelkem")]
        public decimal castka { get; set; }

        public string GetTitle => nazevPodprogramuRF;
        public string GetDescription => castka.ToCzCurrency();

        /// <summary>
        /// Starts false, unlike BaseOsobniUcetItem.
        /// </summary>
        public bool IsEnabled { get; set; }
    }
    
}
