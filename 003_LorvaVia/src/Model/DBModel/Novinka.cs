/*
 * SQLite table keyed by a caller-supplied ID, with Date and Link kept as plain strings.
 */
using SQLite;


namespace LorvaVia.Model.DBModel
{
   public class Novinka
    {
        [PrimaryKey]
        public int ID { get; set; }
       
        public string Title { get; set; }

        public string Detail { get; set; }
        public string Date { get; set; }
        public string Link { get; set; }
    }
}
