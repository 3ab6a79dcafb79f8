/*
 * Summary of one mailbox request. isRead and Detail exist only on the client and are excluded from
 * JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.Responses
{
    public class SchrankaZadostModel : BaseResult
    {
        [JsonProperty("idSchranka")]
        public int idSchranka { get; set; }
        [JsonProperty("klic")]
        public string Key { get; set; }
        [JsonProperty("typPodani")]
        public string Type { get; set; }
        [JsonProperty("vlozeno")]
        public DateTime Insert { get; set; }
        [JsonProperty("stav")]
        public string Status { get; set; }

        [JsonIgnore]
        public Boolean isRead
        {
            get {
                // This is an exact, case-sensitive match, so any other status text, or null,
                // counts as unread.
                return Status == "Přečteno";
            } 

        }

        /// <summary>
        /// Never filled from the response, so it stays null until something assigns it.
        /// </summary>
        [JsonIgnore]
        public List<SchrankaZadostDetailModel> Detail { get; set; }


    }
}
