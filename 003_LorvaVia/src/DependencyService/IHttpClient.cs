/*
 * Contract whose single method supplies an HttpClientHandler object.
 */
using System.Net.Http;

namespace LorvaVia.DependencyService
{
    public interface IHttpClient
    {
        HttpClientHandler GetHttpClientHandler();
    }
}
