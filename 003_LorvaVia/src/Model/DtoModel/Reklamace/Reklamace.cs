/*
 * Data object with facility and odbornost fields plus its rows in radky, which stays null unless
 * set.
 */
using System.Collections.Generic;

namespace LorvaVia.Model.DtoModel.Reklamace
{
    public class Reklamace
    {
        public string idZastup { get; set; }
        public string icz { get; set; }
        public string nazevZZ { get; set; }
        public string odbornost { get; set; }
        public List<ReklamaceRadek> radky { get; set; }
    }
}
