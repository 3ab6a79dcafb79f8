/*
 * Insurance period shown as a read-only model. The title is druhPojisteni and the description is
 * the entry and exit dates.
 */
using System;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class PojistnaDoba:IReadOnlyModel
    {
        public string Id { get; set; }
        public DateTime datumVstupu { get; set; }
        public DateTime? datumVystupu { get; set; }
        public Zamestnavatel zamestnavatel { get; set; }
        public string druhPojisteni { get; set; }

        public string GetTitle
        {
            get { return druhPojisteni; }
        }

        public string GetDescription{
            // An open period with no datumVystupu still gets the dash, giving "dd.MM.yyyy - " with
            // nothing after it.
            get {return datumVstupu.ToString("dd.MM.yyyy")+" - "+(datumVystupu.HasValue? datumVystupu.Value.ToString("dd.MM.yyyy"): "");}
        }

        public Boolean IsEnabled { get; set; }
    }
}
