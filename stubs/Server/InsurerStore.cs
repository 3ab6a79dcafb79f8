// Stand-in for the insurer's records behind its web service: the seed (seed.json) loaded fresh for
// each server, the tokens it issued, and the device requests, applications, complaints and uploads
// it received. Not thread-safe by itself: InsurerServer runs every handler under lock (store).
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace LorvaVia.Server;

public class InsurerStore
{
    /// <summary>Lifetimes in seconds, as the app reads accessExpire and refreshExpire.</summary>
    public const int AccessSeconds = 1800, RefreshSeconds = 86400;

    public JsonObject Seed { get; }
    public List<JsonObject> Zarizeni { get; } = new();
    public List<JsonObject> Prihlasky { get; } = new();
    public List<JsonObject> Reklamace { get; } = new();
    public List<(string Session, string Name, byte[] Data)> Soubory { get; } = new();

    record Grant(string Kind, int IdZastup, string DeviceId, DateTime Expires);

    readonly Dictionary<string, Grant> grants = new();
    readonly Dictionary<string, string> hesla = new(StringComparer.OrdinalIgnoreCase);

    public InsurerStore(string seedPath)
    {
        Seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
        foreach (var o in Osoby)
            if (o["login"] is JsonObject login)
                hesla[(string)login["userName"]] = Md5((string)login["heslo"]);
    }

    public IEnumerable<JsonObject> Osoby => Seed["osoby"].AsArray().Cast<JsonObject>();

    public JsonObject Osoba(int id) => Osoby.FirstOrDefault(o => (int)o["idZastup"] == id);

    public JsonObject OsobaPodleLoginu(string userName) =>
        userName == null ? null : Osoby.FirstOrDefault(o => string.Equals((string)o["login"]?["userName"], userName, StringComparison.OrdinalIgnoreCase));

    /// <summary>The person signed in and the persons entrusted to them.</summary>
    public IEnumerable<JsonObject> Viditelne(int login)
    {
        var osoba = Osoba(login);
        if (osoba == null) yield break;
        yield return osoba;
        foreach (var id in osoba["zastupovane"]?.AsArray() ?? new JsonArray())
            if (Osoba((int)id) is JsonObject z) yield return z;
    }

    public static string Md5(string text) =>
        Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text ?? "")));

    public bool HesloPlati(string userName, string md5Hex) =>
        md5Hex != null && hesla.TryGetValue(userName ?? "", out var h) && string.Equals(h, md5Hex, StringComparison.OrdinalIgnoreCase);

    public void NastavHeslo(string userName, string md5Hex) => hesla[userName] = md5Hex.ToLowerInvariant();

    public string Vydej(string kind, int idZastup, string deviceId, int seconds)
    {
        var token = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(24));
        grants[token] = new Grant(kind, idZastup, deviceId, seconds <= 0 ? DateTime.MaxValue : DateTime.UtcNow.AddSeconds(seconds));
        return token;
    }

    /// <summary>The person a live token of this kind was issued to (and to this device, when asked), else null.</summary>
    public int? Over(string kind, string token, string deviceId = null)
    {
        if (token == null || !grants.TryGetValue(token, out var g) || g.Kind != kind || g.Expires < DateTime.UtcNow)
            return null;
        if (deviceId != null && g.DeviceId != deviceId)
            return null;
        return g.IdZastup;
    }

    public void Zrus(string token) => grants.Remove(token);

    /// <summary>A sign-in answer as LoginModel reads it: tokens, expiries as strings, the persons.</summary>
    public JsonObject Prihlas(int idZastup, string deviceId) => new()
    {
        ["accessToken"] = Vydej("access", idZastup, deviceId, AccessSeconds),
        ["refreshToken"] = Vydej("refresh", idZastup, deviceId, RefreshSeconds),
        ["accessExpire"] = AccessSeconds.ToString(CultureInfo.InvariantCulture),
        ["refreshExpire"] = RefreshSeconds.ToString(CultureInfo.InvariantCulture),
        ["zastupovanaOsoba"] = new JsonArray(Viditelne(idZastup).Select(o => (JsonNode)new JsonObject
        {
            ["idZastup"] = (int)o["idZastup"],
            ["jmenoPrijmeni"] = $"{o["jmeno"]} {o["prijmeni"]}",
            ["rokNarozeni"] = (int)o["rokNarozeni"],
        }).ToArray()),
    };

    /// <summary>Whether a stored complaint of this person names this row (facility, code, date).</summary>
    public bool Reklamovano(int idZastup, string icz, string kod, string datum) =>
        Reklamace.Any(r => (string)r["idZastup"] == idZastup.ToString(CultureInfo.InvariantCulture) && (string)r["icz"] == icz
            && (r["radky"] as JsonArray ?? new()).Any(x => (string)x?["kod"] == kod && (string)x?["datum"] == datum));
}
