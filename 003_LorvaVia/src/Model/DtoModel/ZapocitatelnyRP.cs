/*
 * BaseOsobniUcetItem subclass that reads the JSON field vracenaCastka into castka as a string. Its
 * description replaces the base icz with datum as dd.MM.yyyy followed by that amount from
 * ToCzCurrency.
 */
using LorvaVia.Extensions;
using LorvaVia.Model.Base;

namespace LorvaVia.Model.DtoModel
{
    public class ZapocitatelnyRP : BaseOsobniUcetItem
    {
        public string odbornostPracoviste { get; set; }
        public string nazevOdbornosti { get; set; }
        public DateTime datum { get; set; }
        public string nazevZapocitatelnehoRP { get; set; }
        public string pocet { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "vracenaCastka")]
        public string castka { get; set; }
        
        public override string GetDescription => datum.ToString("dd.MM.yyyy") + ", " + castka.ToCzCurrency();
    }
}
