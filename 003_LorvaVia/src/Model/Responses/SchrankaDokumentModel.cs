/*
 * Response that exposes the JSON "data" value as the Data string, without parsing it further.
 */
using Newtonsoft.Json;

namespace LorvaVia.Model.Responses
{
    public class SchrankaDokumentModel : BaseResult
    {
        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
