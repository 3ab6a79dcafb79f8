/*
 * Numeric overview record filled from the service response. Every figure is stored as received,
 * and the rozdil differences are not derived from the other fields in this class. The nullable
 * fields, platnaOd among them, let an absent value stay distinct from zero.
 */
using System;

namespace LorvaVia.Model.DtoModel
{
    public class Prehled
    {
        public string typZaznamu { get; set; }
        public DateTime datumZmeny { get; set; }
        public double prijmy { get; set; }
        public double vydaje { get; set; }
        public double? vymerovaciZakladZamestnance { get; set; }
        public double vymerovaciZakladOSVC { get; set; }
        public double? presahMaximalnihoVymerZakladu { get; set; }
        public double vymerovaciZaklad { get; set; }
        public double? vymerovaciZakladZdravotniPojistovny { get; set; }
        public double uhrazeno { get; set; }
        public double rocniPojistne { get; set; }
        public double rozdilRocniPojistneUhrazeno { get; set; }
        public double predpisPenale { get; set; }
        public double uhrazenoPenale { get; set; }
        public double rozdilPenalePredpisUhrazeno { get; set; }
        public double novaZaloha { get; set; }
        public DateTime? platnaOd { get; set; }

    }
}
