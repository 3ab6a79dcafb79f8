/*
 * SQLite table of opening hours for one day of one office, with two from-to intervals held as text
 * and a link to Ordinace through ordinaceId. The importer leaves an interval null when its columns
 * are missing.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace LorvaVia.Model.DBModel
{
    public class Dny
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string nazevDne { get; set; }
        public string otevrenoOd1 { get; set; }
        public string otevrenoDo1 { get; set; }
        public string otevrenoOd2 { get; set; }
        public string otevrenoDo2 { get; set; }
        [ForeignKey(typeof(Ordinace))]
        public int ordinaceId { get; set; }
    }
}
