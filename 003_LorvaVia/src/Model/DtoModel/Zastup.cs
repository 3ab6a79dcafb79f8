/*
 * Zastup is an IReadOnlyModel item titled by jmenoPrijmeni with an empty description; ZastupList
 * wraps a list of Zastup items in its single Zastup property.
 */
using System.Collections.Generic;
using LorvaVia.Model.Base;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class Zastup :BaseModel, IReadOnlyModel
    {

        public int IdZastup { get; set;  }
        public string jmenoPrijmeni { get; set;  }
        public int rokNarozeni { get; set; }

        public string GetTitle => jmenoPrijmeni;

        public string GetDescription => "";
        public bool IsEnabled { get; set; }
    }

    public class ZastupList
    {
        public List<Zastup> Zastup { get; set; }
    }
}
