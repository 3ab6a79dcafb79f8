/*
 * Response that carries the pojistnaDoba list, next to the inherited result code and message.
 */
using System.Collections.Generic;
using LorvaVia.Model.DtoModel;

namespace LorvaVia.Model.Responses
{
    public class PojistneDoby : BaseResult
    {
        public List<PojistnaDoba> pojistnaDoba { get; set; }
    }
}
