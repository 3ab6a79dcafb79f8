/*
 * One message of a mailbox request. JSON keys map onto English-named properties. The Specified
 * flags accompany Read and idDocument, and fromUser is derived from Direction and is never
 * serialized.
 */
using System;
using Newtonsoft.Json;

namespace LorvaVia.Model.Responses
{
    public class SchrankaZadostDetailModel : BaseResult
    {
        [JsonProperty("idSchranka")]
        public int idSchranka{ get; set; }
        [JsonProperty("vlozeno")]
        public DateTime Insert { get; set; }
        [JsonProperty("precteno")]
        public DateTime Read { get; set; }
        /// <summary>
        /// Read is a non-nullable DateTime, so without a "precteno" value it stays
        /// DateTime.MinValue. Check this flag before using Read.
        /// </summary>
        [JsonProperty("prectenoSpecified")]
        public bool ReadSpecified { get; set; }
        [JsonProperty("smer")]
        public string Direction { get; set; }
        [JsonProperty("stav")]
        public string Status { get; set; }
        [JsonProperty("zprava")]
        public string Message { get; set; }
        [JsonProperty("idDokument")]
        public int idDocument { get; set; }
        /// <summary>
        /// Same pattern as ReadSpecified: when the document id is absent, idDocument stays 0.
        /// </summary>
        [JsonProperty("idDokumentSpecified")]
        public bool idDocumentSpecified { get; set; }


        /// <summary>
        /// Zdali je zpráva od uživatelskou aplikací. V JSON parametr "smer" odpovídá hodnotě "Dovnitř (od klienta k pojišťovně)".
        /// </summary>
        [JsonIgnore]
        public Boolean fromUser => this.Direction == "Dovnitř (od klienta k pojišťovně)";


    }
}
