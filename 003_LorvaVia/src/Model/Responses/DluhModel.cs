/*
 * Debt flag read from the JSON key "dluzi". It stays false when the key is absent.
 */
using System;
using Newtonsoft.Json;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.Responses
{
    public class DluhModel : BaseResult
    {
        [JsonProperty("dluzi")]
        public Boolean Dept { get; set; }
    }
}
