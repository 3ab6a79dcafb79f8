/*
 * Forms response. The "zadosti" key fills Requests and "podani" fills Demands, and either list
 * stays null if its key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorvaVia.Model.Responses
{
    public class FormulareList : BaseResult
    {
        [JsonProperty("zadosti")]
        public List<FormularPageModel> Requests { get; set; }

        [JsonProperty("podani")]
        public List<FormularPageModel> Demands { get; set; }
    }
}
