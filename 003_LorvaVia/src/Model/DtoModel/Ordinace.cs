/*
 * Office-hours records. Ordinace holds one office's number, name, day and opening times, with the
 * times as strings. OrdinacniHodiny wraps a single Ordinace.
 */
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.DtoModel
{
    public class Ordinace
    {
        public int cisloOrdinace { get; set; }
        public string nazevOrdinace { get; set; }
        public string den { get; set; }
        public string otevrenoOd { get; set; }
        public string otevrenoDo { get; set; }
    }
    public class OrdinacniHodiny
    {
        public Ordinace ordinace { get; set; }
    }

}
