// Stand-in for the insurer's web service (ipp-platform-web/...), its news feed (/feed.rss) and the
// portal pages the app opens or uploads to, served from the seed by an ASP.NET Core minimal API.
// Tests start it in-process: var app = await InsurerServer.StartAsync(); then app.Urls.First().
using System.Buffers.Text;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace LorvaVia.Server;

public static class InsurerServer
{
    public static string DefaultSeedPath => Path.Combine(AppContext.BaseDirectory, "seed.json");

    public static WebApplication Build(string[] args, string seedPath = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping);
        builder.Services.AddSingleton(new InsurerStore(seedPath ?? DefaultSeedPath));
        var app = builder.Build();
        MapAuth(app);
        MapPerson(app);
        MapOther(app);
        return app;
    }

    /// <summary>Starts on the given address (port 0 = a free port; read the bound one from app.Urls).</summary>
    public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0", string seedPath = null)
    {
        var app = Build(new[] { "--urls", url }, seedPath);
        await app.StartAsync();
        return app;
    }

    enum Auth { None, Optional, Required }

    record Call(InsurerStore Store, JsonObject Body, int? Login, HttpRequest Request);

    static void Post(WebApplication app, string path, Auth auth, Func<Call, JsonObject> answer) =>
        app.MapPost("/ipp-platform-web/" + path, async (HttpRequest req, InsurerStore store) =>
        {
            JsonObject body;
            try { body = await JsonNode.ParseAsync(req.Body) as JsonObject ?? new(); }
            catch (JsonException) { body = new(); }
            lock (store)
            {
                int? login = null;
                string header = req.Headers.Authorization;
                var token = header != null && header.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase) ? header[6..].Trim() : "";
                if (auth == Auth.Required || (auth == Auth.Optional && token != ""))
                {
                    login = store.Over("access", token);
                    if (login == null) return Results.Unauthorized();
                }
                var o = answer(new Call(store, body, login, req));
                o["vysledek"] ??= new JsonObject { ["kod"] = 0, ["text"] = "" };
                return Results.Json(o);
            }
        });

    static JsonObject Refused(int kod, string text) => new() { ["vysledek"] = new JsonObject { ["kod"] = kod, ["text"] = text } };

    /// <summary>A path that serves one person (idZastup) the signed-in person may see.</summary>
    static void PostForPerson(WebApplication app, string path, Func<Call, JsonObject, JsonObject> answer) =>
        Post(app, path, Auth.Required, c =>
        {
            var id = Int(c.Body["idZastup"]);
            var osoba = c.Store.Viditelne(c.Login.Value).FirstOrDefault(o => (int)o["idZastup"] == id);
            return osoba == null ? Refused(1, $"Pojištěnec {id} nebyl nalezen nebo k němu nemáte přístup.") : answer(c, osoba);
        });

    static void MapAuth(WebApplication app)
    {
        Post(app, "auth/mobile", Auth.None, c =>
        {
            var osoba = c.Store.OsobaPodleLoginu(Str(c.Body["login"]));
            if (osoba == null) return Refused(57, "Uživatel s tímto jménem není registrován.");
            if (string.IsNullOrEmpty(Str(c.Body["uid"]))) return Refused(1, "Chybí identifikátor zařízení.");
            c.Store.Zarizeni.Add(new JsonObject { ["idZastup"] = (int)osoba["idZastup"], ["nazev"] = Str(c.Body["nazev"]), ["uid"] = Str(c.Body["uid"]) });
            return new JsonObject();
        });

        Post(app, "auth/mobile2", Auth.None, c =>
        {
            var kod = Str(c.Body["kod"])?.Trim();
            var par = c.Store.Seed["parovaciKody"].AsArray().FirstOrDefault(p => (string)p["kod"] == kod);
            if (par == null) return Refused(57, "Neplatný párovací kód.");
            var uid = Str(c.Body["uid"]);
            if (string.IsNullOrEmpty(uid)) return Refused(1, "Chybí identifikátor zařízení.");
            return new JsonObject { ["data"] = c.Store.Vydej("pair", (int)par["idZastup"], uid, 0) };
        });

        Post(app, "auth/login2", Auth.None, c =>
        {
            var device = Str(c.Body["deviceId"]);
            var id = c.Store.Over("pair", Str(c.Body["loginToken"]), device ?? "");
            return id == null ? Refused(57, "Zařízení není spárováno, spárujte je znovu kódem z portálu.") : c.Store.Prihlas(id.Value, device);
        });

        Post(app, "auth/login", Auth.None, c =>
        {
            var userName = Str(c.Body["userName"]);
            var osoba = c.Store.OsobaPodleLoginu(userName);
            if (osoba == null || !c.Store.HesloPlati((string)osoba["login"]["userName"], Str(c.Body["heslo"])))
                return Refused(56, "Nesprávné uživatelské jméno nebo heslo.");
            return c.Store.Prihlas((int)osoba["idZastup"], Str(c.Body["deviceId"]));
        });

        Post(app, "auth/refresh", Auth.None, c =>
        {
            var old = Str(c.Body["refreshToken"]);
            var id = c.Store.Over("refresh", old);
            if (id == null) return Refused(56, "Platnost přihlášení vypršela, přihlaste se znovu.");
            c.Store.Zrus(old);
            return new JsonObject
            {
                ["accessToken"] = c.Store.Vydej("access", id.Value, null, InsurerStore.AccessSeconds),
                ["refreshToken"] = c.Store.Vydej("refresh", id.Value, null, InsurerStore.RefreshSeconds),
                ["accessExpire"] = InsurerStore.AccessSeconds,
                ["refreshExpire"] = InsurerStore.RefreshSeconds,
            };
        });

        Post(app, "auth/heslo/zmena", Auth.Required, c =>
        {
            var userName = (string)c.Store.Osoba(c.Login.Value)["login"]?["userName"];
            if (userName == null) return Refused(1, "Tento účet nemá heslo.");
            if (!c.Store.HesloPlati(userName, Str(c.Body["aktualniHeslo"]))) return Refused(56, "Aktuální heslo není správné.");
            var nove = Str(c.Body["noveHeslo"]);
            if (string.IsNullOrWhiteSpace(nove)) return Refused(1, "Nové heslo chybí.");
            c.Store.NastavHeslo(userName, nove);
            return new JsonObject();
        });
    }

    /// <summary>Account lists and the date each is filtered by.</summary>
    static readonly (string List, string Date)[] UcetDates =
    {
        ("hospitalizace", "peceOd"), ("ambulanceDoprava", "peceDatum"), ("lecivePripravky", "datumVydani"),
        ("leky", "datumVydani"), ("lazne", "peceOd"), ("peceZahranici", "datum"), ("refundace", "datum"), ("kapitace", "datumOd"),
    };

    static void MapPerson(WebApplication app)
    {
        PostForPerson(app, "info/zaklad", (c, o) =>
        {
            var r = (JsonObject)o["zaklad"].DeepClone();
            r["jmeno"] = (string)o["jmeno"];
            r["prijmeni"] = (string)o["prijmeni"];
            return r;
        });

        PostForPerson(app, "info/dluh", (c, o) => new JsonObject { ["dluzi"] = (bool?)o["dluzi"] ?? false });

        PostForPerson(app, "pojistenec/prukaz", (c, o) =>
            o["prukaz"] == null ? Refused(1, "Průkaz pojištěnce nebyl nalezen.") : new JsonObject { ["prukaz"] = o["prukaz"].DeepClone() });

        PostForPerson(app, "pojdoby/seznam", (c, o) => new JsonObject { ["pojistnaDoba"] = Clone(o["pojistnaDoba"]) });

        PostForPerson(app, "uhrady/prehled", (c, o) =>
            Period(c, out var od, out var to) is JsonObject bad ? bad : new JsonObject { ["uhrady"] = Between(o["uhrady"], "datumPlatby", od, to) });

        PostForPerson(app, "osvc/vyuctovani", (c, o) =>
        {
            var rok = Int(c.Body["rok"]);
            var v = (o["vyuctovani"] as JsonArray ?? new()).FirstOrDefault(x => (int)x["rok"] == rok);
            return v == null
                ? Refused(1, $"Přehled OSVČ za rok {rok} nebyl nalezen.")
                : new JsonObject { ["prehled"] = v["prehled"].DeepClone(), ["poznamka"] = (string)v["poznamka"] };
        });

        PostForPerson(app, "pojistenec/ucet", (c, o) =>
        {
            if (Period(c, out var od, out var to) is JsonObject bad) return bad;
            var id = (int)o["idZastup"];
            var ucet = o["ucet"] as JsonObject ?? new();
            var r = new JsonObject();
            foreach (var (list, date) in UcetDates)
            {
                var rows = Between(ucet[list], date, od, to);
                foreach (var row in rows.Cast<JsonObject>().Where(x => x["icz"] != null))
                    row["jizReklamovano"] = c.Store.Reklamovano(id, (string)row["icz"], (string)(row["kodVykonu"] ?? row["kodLp"]),
                        Date(row[date])?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                r[list] = rows;
            }
            var rpa = ucet["zapocitatelneRPAPoplatky"] as JsonObject ?? new();
            r["zapocitatelneRPAPoplatky"] = new JsonObject
            {
                ["rok"] = new JsonArray((rpa["rok"] as JsonArray ?? new()).Where(x => (int)x["rok"] >= od.Year && (int)x["rok"] <= to.Year).Select(x => x.DeepClone()).ToArray()),
                ["doplatekLek"] = Between(rpa["doplatekLek"], "datumVydani", od, to),
                ["zapocitatelnyRP"] = Between(rpa["zapocitatelnyRP"], "datum", od, to),
            };
            return r;
        });

        PostForPerson(app, "schrankaApi/seznam", (c, o) => new JsonObject
        {
            ["data"] = new JsonArray((o["schranka"] as JsonArray ?? new()).OrderByDescending(s => Date(s["vlozeno"])).Select(s => (JsonNode)new JsonObject
            {
                ["idSchranka"] = (int)s["idSchranka"], ["klic"] = (string)s["klic"], ["typPodani"] = (string)s["typPodani"],
                ["vlozeno"] = (string)s["vlozeno"], ["stav"] = (string)s["stav"],
            }).ToArray()),
        });

        PostForPerson(app, "schrankaApi/detail", (c, o) =>
        {
            var id = Int(c.Body["idSchranka"]);
            var s = (o["schranka"] as JsonArray ?? new()).FirstOrDefault(x => (int)x["idSchranka"] == id);
            if (s == null) return Refused(1, "Zpráva nebyla nalezena.");
            if ((string)s["stav"] == "Nepřečteno") s["stav"] = "Přečteno";
            var data = new JsonArray();
            foreach (var z in s["zpravy"].AsArray())
            {
                if (((string)z["smer"])?.StartsWith("Ven") == true && z["precteno"] == null)
                    z["precteno"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                var m = new JsonObject
                {
                    ["idSchranka"] = id, ["vlozeno"] = (string)z["vlozeno"], ["prectenoSpecified"] = z["precteno"] != null,
                    ["smer"] = (string)z["smer"], ["stav"] = (string)z["stav"], ["zprava"] = (string)z["zprava"],
                    ["idDokument"] = Int(z["idDokument"]) ?? 0, ["idDokumentSpecified"] = z["idDokument"] != null,
                };
                if (z["precteno"] != null) m["precteno"] = (string)z["precteno"]; // a DateTime in the app: never null
                data.Add(m);
            }
            return new JsonObject { ["data"] = data };
        });

        PostForPerson(app, "schrankaApi/dokument", (c, o) =>
        {
            var id = Int(c.Body["idDokument"]);
            var z = (o["schranka"] as JsonArray ?? new()).SelectMany(s => s["zpravy"].AsArray()).FirstOrDefault(x => Int(x["idDokument"]) == id);
            return z == null ? Refused(1, "Dokument nebyl nalezen.") : new JsonObject { ["data"] = (string)z["dokument"] };
        });
    }

    static void MapOther(WebApplication app)
    {
        // Signed in: every form for a person the token may see; without a token: the public ones.
        Post(app, "formular/seznam", Auth.Optional, c =>
        {
            var id = Int(c.Body["idZastup"]);
            if (c.Login != null && !c.Store.Viditelne(c.Login.Value).Any(o => (int)o["idZastup"] == id))
                return Refused(1, $"Pojištěnec {id} nebyl nalezen nebo k němu nemáte přístup.");
            var forms = c.Store.Seed["formulare"].AsArray().Where(f => c.Login != null || (bool)f["verejny"]).ToList();
            JsonArray Of(string druh) => new(forms.Where(f => (string)f["druh"] == druh).Select(f => (JsonNode)new JsonObject
            {
                ["nazev"] = (string)f["nazev"], ["url"] = Base(c.Request) + (string)f["url"], ["popis"] = (string)f["popis"],
            }).ToArray());
            return new JsonObject { ["zadosti"] = Of("zadost"), ["podani"] = Of("podani") };
        });

        Post(app, "pojistenec/prihlaska", Auth.None, c =>
        {
            var p = c.Body["prihlaskaPojistence"] as JsonObject;
            var z = p?["zakladniIdentifikace"];
            if (string.IsNullOrEmpty(Str(c.Body["idZarizeni"])) || new[] { "jmeno", "prijmeni", "datumNarozeni" }.Any(k => string.IsNullOrWhiteSpace(Str(z?[k]))))
                return Refused(58, "Přihlášku nelze přijmout: chybí jméno, příjmení nebo datum narození.");
            var stored = (JsonObject)c.Body.DeepClone();
            stored["prijato"] = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            c.Store.Prihlasky.Add(stored);
            return new JsonObject();
        });

        Post(app, "reklamace/nova", Auth.None, c =>
        {
            var id = Int(c.Body["idZastup"]);
            if (id == null || c.Store.Osoba(id.Value) == null) return Refused(1, $"Pojištěnec {id} nebyl nalezen.");
            if (string.IsNullOrEmpty(Str(c.Body["icz"])) || (c.Body["radky"] as JsonArray)?.Count is not > 0)
                return Refused(1, "Reklamace neobsahuje žádné položky.");
            var r = (JsonObject)c.Body.DeepClone();
            r["idZastup"] = id.Value.ToString(CultureInfo.InvariantCulture);
            c.Store.Reklamace.Add(r);
            // The form address carries the complaint to fill the form in, so it grows with the rows
            // claimed.
            var data = Base64Url.EncodeToString(Encoding.UTF8.GetBytes(c.Body.ToJsonString()));
            return new JsonObject { ["url"] = $"{Base(c.Request)}/Portal/Reklamace/Formular?id={c.Store.Reklamace.Count}&data={data}" };
        });

        app.MapGet("/feed.rss", (InsurerStore store) =>
        {
            lock (store)
            {
                var items = store.Seed["novinky"].AsArray().OrderByDescending(n => Date(n["pubDate"])).Select(n => new XElement("item",
                    new XElement("title", (string)n["title"]), new XElement("link", (string)n["link"]),
                    new XElement("description", (string)n["description"]),
                    new XElement("pubDate", Date(n["pubDate"]).Value.ToString("r", CultureInfo.InvariantCulture)),
                    new XElement("guid", (string)n["link"])));
                var rss = new XElement("rss", new XAttribute("version", "2.0"), new XElement("channel",
                    new XElement("title", "LorvaVia – novinky"), new XElement("link", "https://www.insurer.example/"),
                    new XElement("description", "Novinky zdravotní pojišťovny"), new XElement("language", "cs"), items));
                return Results.Text(new XDocument(new XDeclaration("1.0", "utf-8", null), rss).Declaration + "\n" + rss, "application/rss+xml; charset=utf-8");
            }
        });

        app.MapGet("/novinky/{slug}", (string slug, InsurerStore store) =>
        {
            lock (store)
            {
                var n = store.Seed["novinky"].AsArray().FirstOrDefault(x => ((string)x["link"]).EndsWith("/novinky/" + slug));
                return n == null ? Results.NotFound() : Html((string)n["title"], (string)n["description"]);
            }
        });

        // The store's page of the app: the version sits in its source as [["x.y.z"]], where the
        // app's update check looks for it.
        app.MapGet("/store/apps/details", (string id, InsurerStore store) =>
        {
            lock (store)
            {
                var o = store.Seed["obchod"];
                return (string)o?["id"] != id ? Results.NotFound() : Html((string)o["nazev"], $"<script>var verze = [[\"{(string)o["verze"]}\"]];</script>");
            }
        });

        // The portal form page the app's web view opens; it starts the session the upload needs.
        app.MapGet("/Portal/FormularePojistenec/Formular", (string kod, HttpContext ctx, InsurerStore store) =>
        {
            lock (store)
            {
                var f = store.Seed["formulare"].AsArray().FirstOrDefault(x => ((string)x["url"]).EndsWith("kod=" + kod));
                if (f == null) return Results.NotFound();
                ctx.Response.Cookies.Append("formssession", Guid.NewGuid().ToString("N"));
                return Html((string)f["nazev"], $"<p>{WebUtility.HtmlEncode((string)f["popis"])}</p><form method=\"post\" enctype=\"multipart/form-data\" "
                    + "action=\"/Portal/FormularePojistenec/NahratDocasnySoubor\"><input type=\"file\" name=\"file\"/><button>Nahrát</button></form>");
            }
        });

        app.MapPost("/Portal/FormularePojistenec/NahratDocasnySoubor", async (HttpRequest req, InsurerStore store) =>
        {
            var session = req.Cookies["formssession"];
            var file = req.HasFormContentType ? (await req.ReadFormAsync()).Files["file"] : null;
            if (string.IsNullOrEmpty(session)) return Results.Json(Refused(1, "Relace formuláře vypršela, otevřete formulář znovu."));
            if (file == null || file.Length == 0) return Results.Json(Refused(1, "Soubor nebyl přiložen."));
            using var ms = new MemoryStream();
            await file.CopyToAsync(ms);
            lock (store)
            {
                store.Soubory.Add((session, file.FileName, ms.ToArray()));
                return Results.Json(new JsonObject
                {
                    ["idSouboru"] = store.Soubory.Count, ["nazev"] = file.FileName, ["velikost"] = ms.Length,
                    ["vysledek"] = new JsonObject { ["kod"] = 0, ["text"] = "" },
                });
            }
        });

        app.MapGet("/Portal/Reklamace/Formular", (int id, InsurerStore store) =>
        {
            lock (store)
            {
                if (id < 1 || id > store.Reklamace.Count) return Results.NotFound();
                var r = store.Reklamace[id - 1];
                var rows = string.Concat(r["radky"].AsArray().Select(x =>
                    $"<tr><td>{x["datum"]}</td><td>{x["kod"]}</td><td>{WebUtility.HtmlEncode((string)x["nazev"])}</td><td>{x["pocet"]}</td><td>{x["cena"]}</td></tr>"));
                return Html($"Reklamace č. {id}", $"<p>{WebUtility.HtmlEncode((string)r["nazevZZ"])} (IČZ {r["icz"]})</p><table>{rows}</table>");
            }
        });
    }

    static IResult Html(string title, string body) =>
        Results.Content($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head>"
            + $"<body><h1>{WebUtility.HtmlEncode(title)}</h1>{body}</body></html>", "text/html; charset=utf-8");

    static string Base(HttpRequest r) => $"{r.Scheme}://{r.Host}";

    static JsonObject Period(Call c, out DateTime od, out DateTime to)
    {
        var a = Date(c.Body["datumOd"]);
        var b = Date(c.Body["datumDo"]);
        od = a ?? default;
        to = b ?? default;
        if (a == null || b == null) return Refused(1, "Chybí období (datumOd, datumDo).");
        return od > to ? Refused(1, "Datum od je pozdější než datum do.") : null;
    }

    static JsonArray Between(JsonNode list, string field, DateTime od, DateTime to) =>
        new((list as JsonArray ?? new()).Where(x => Date(x[field]) is DateTime d && d.Date >= od.Date && d.Date <= to.Date).Select(x => x.DeepClone()).ToArray());

    static JsonArray Clone(JsonNode list) => (list as JsonArray)?.DeepClone().AsArray() ?? new JsonArray();

    static string Str(JsonNode n) => n is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : null;

    static int? Int(JsonNode n) => n is JsonValue v && (v.TryGetValue(out int i) || int.TryParse(Str(n), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) ? i : null;

    static DateTime? Date(JsonNode n) =>
        DateTime.TryParse(Str(n), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
}
