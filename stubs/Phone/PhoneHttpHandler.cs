// The stand-in phone (host of the app): its network. Every request goes to the stand-in server
// named by LORVAVIA_SERVER, keeping path and query; the phone counts it as work in flight.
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
