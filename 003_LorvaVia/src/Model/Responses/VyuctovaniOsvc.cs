/*
 * Response that pairs a Prehled overview with the note text poznamka.
 */
using LorvaVia.Model.DtoModel;

namespace LorvaVia.Model.Responses
{
    public class VyuctovaniOsvc : BaseResult
    {
        public Prehled prehled { get; set; }

        public string poznamka { get; set; }
    }
}
