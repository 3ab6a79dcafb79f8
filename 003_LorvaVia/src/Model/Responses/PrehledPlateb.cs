/*
 * Response that carries the uhrady list, next to the inherited result code and message.
 */
using System.Collections.Generic;
using LorvaVia.Model.DtoModel;

namespace LorvaVia.Model.Responses
{
    public class PrehledPlateb : BaseResult
    {
        public List<Uhrady> uhrady { get; set; }
    }
}
