using System.Net.Http;
using Xamarin.Android.Net;

[assembly: Microsoft.Maui.Controls.Dependency(typeof(LorvaVia.DependencyService.HttpClientAndroid))]
namespace LorvaVia.DependencyService;

/// <summary>
/// Android HTTP: the platform's native message handler.
/// </summary>
public class HttpClientAndroid : IHttpClient
{
    public HttpClientHandler GetHttpClientHandler()
    {
        return new AndroidClientHandler();
    }
}
