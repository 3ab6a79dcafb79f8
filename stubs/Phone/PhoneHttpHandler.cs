// The stand-in phone (host of the app): its network. Every request goes to the stand-in server
// named by LORVAVIA_SERVER, keeping path and query; the phone counts it as work in flight.
using System.Collections.Concurrent;
using System.Diagnostics;

namespace PhoneHost;

public sealed class PhoneHttpHandler : HttpClientHandler
{
    readonly Phone phone;

    public PhoneHttpHandler(Phone phone)
    {
        this.phone = phone;
        UseProxy = false;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var server = new Uri(phone.Settings.GetValueOrDefault("LORVAVIA_SERVER") ?? "http://127.0.0.1:5080");
        request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
        phone.Note($"http: {request.Method} {request.RequestUri.PathAndQuery}");
        using (phone.Loop.Outside())
            return await base.SendAsync(request, cancellationToken);
    }
}

/// <summary>
/// The app's plain HttpClients (the store's version check): the phone sees each request leave
/// (.NET's HttpHandlerDiagnosticListener) and sends it to the stand-in server too, path and query
/// kept, counting it as work in flight until its answer comes.
/// </summary>
sealed class PlainHttp : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
{
    static int installed;
    readonly ConcurrentDictionary<Guid, IDisposable> inFlight = new();

    public static void Install()
    {
        if (Interlocked.Exchange(ref installed, 1) == 0) DiagnosticListener.AllListeners.Subscribe(new PlainHttp());
    }

    public void OnNext(DiagnosticListener listener)
    {
        if (listener.Name == "HttpHandlerDiagnosticListener")
            listener.Subscribe(this, name => name is "System.Net.Http.Request" or "System.Net.Http.Response");
    }

    public void OnNext(KeyValuePair<string, object> e)
    {
        object Get(string name) => e.Value?.GetType().GetProperty(name)?.GetValue(e.Value);
        if (Get("LoggingRequestId") is not Guid id) return;
        if (e.Key == "System.Net.Http.Response") { if (inFlight.TryRemove(id, out var done)) done.Dispose(); return; }
        if (Phone.Current is not { } phone || Get("Request") is not HttpRequestMessage request) return;
        var server = new Uri(phone.Settings.GetValueOrDefault("LORVAVIA_SERVER") ?? "http://127.0.0.1:5080");
        if (request.RequestUri.Authority == server.Authority) return; // the app's IHttpClient, already sent there
        request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
        phone.Note($"http: {request.Method} {request.RequestUri.PathAndQuery}");
        inFlight[id] = phone.Loop.Outside();
    }

    public void OnCompleted() { }
    public void OnError(Exception error) { }
}
