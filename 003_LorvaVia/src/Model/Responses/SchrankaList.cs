/*
 * Response whose JSON "data" array fills Requests with mailbox request summaries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.Responses
{
    public class SchrankaList : BaseResult
    {
        [JsonProperty("data")]
        public List<SchrankaZadostModel> Requests { get; set; }
    }
}
