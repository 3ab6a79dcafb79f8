/*
 * The constructor creates katStat, so it is not null right after construction.
 */
using LorvaVia.Model.DBModel;

namespace LorvaVia.Model.DtoModel
{
    public class Kategorie
    {
        public KatStat katStat { get; set; }
        public Kategorie()
        {
            katStat = new KatStat();
        }
    }
}
