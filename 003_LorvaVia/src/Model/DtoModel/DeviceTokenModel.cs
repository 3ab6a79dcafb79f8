/*
 * Result that carries a single string in data, next to the inherited result code and message.
 */
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.DtoModel
{
    public class DeviceTokenModel : BaseResult
    {
        public string data { get; set; }
    }
}
