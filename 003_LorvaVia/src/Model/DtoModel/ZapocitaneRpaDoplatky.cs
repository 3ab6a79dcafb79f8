/*
 * Groups lists of Rok, DoplatekLek and ZapocitatelnyRP items in one object; each list is null
 * unless set.
 */
using System.Collections.Generic;

namespace LorvaVia.Model.DtoModel
{
    public class ZapocitaneRpaDoplatky
    {
        public List<Rok> rok { get; set; }
        public List<DoplatekLek> doplatekLek { get; set; }
        public List<ZapocitatelnyRP> zapocitatelnyRP { get; set; }
    }
}
