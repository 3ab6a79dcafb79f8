/*
 * BaseResult response that adds the URL read from the JSON field url.
 */
using Newtonsoft.Json;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.DtoModel.Reklamace
{
    public class ReklamaceUrlModel : BaseResult
    {
        [JsonProperty("url")]
        public string ReklamacniFormularUrl { get; set; }
    }
}
