/*
 * Maps the JSON fields nazev, url and popis onto Name, Url and Desctiption through Newtonsoft
 * attributes.
 */
using Newtonsoft.Json;

namespace LorvaVia.Model;

public class FormularPageModel
{
    public FormularPageModel()
    {
    }

    [JsonProperty("nazev")] public string Name { get; set; }

    [JsonProperty("url")] public string Url { get; set; }

    [JsonProperty("popis")] public string Desctiption { get; set; }
}
