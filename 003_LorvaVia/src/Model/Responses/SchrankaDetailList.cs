/*
 * Response whose JSON "data" array fills RequestsDetails with mailbox message detail entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorvaVia.Model.Responses
{
    public class SchrankaDetailList : BaseResult
    {
        [JsonProperty("data")]
        public List<SchrankaZadostDetailModel> RequestsDetails { get; set; }
    }
}
