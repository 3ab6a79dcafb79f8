/*
 * Response that carries a single prukaz object, next to the inherited result code and message.
 */
using LorvaVia.Model.DtoModel;

namespace LorvaVia.Model.Responses
{
    public class PrukazPojistence : BaseResult
    {
        public Prukaz prukaz { get; set; }
    }
}
