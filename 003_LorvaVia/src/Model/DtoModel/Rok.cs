/*
 * IReadOnlyModel item whose title combines rok with limitProRok and whose description shows
 * vracenaCastka, both formatted by ToCzCurrency.
 */
using LorvaVia.Extensions;
using LorvaVia.Model.Base;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class Rok :BaseModel, IReadOnlyModel
    {
       public string Id { get; set; }
        public decimal limitProRok { get; set; }
        public decimal vracenaCastka { get; set; }
        public int rok { get; set; }

        public string GetTitle => $"Limit pro rok {rok}: {limitProRok.ToCzCurrency()}";
        public string GetDescription => $"Vrácena částka: {vracenaCastka.ToCzCurrency()}";

        public bool IsEnabled { get; set; }
    }
}
