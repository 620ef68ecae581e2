// Stand-in for the Netmash.Extensions.Http package, which no registry here serves.
using System.Net.Http.Json;

namespace Netmash.Extensions.Http;

public static class HttpClientExtensions
{
    public static async Task<TResponse> ExecuteGetRequest<TResponse>(this HttpClient httpClient, string route) =>
        (await (await httpClient.GetAsync(route)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<TResponse>())!;

    public static async Task<TResponse> ExecutePostRequest<TResponse, TRequest>(this HttpClient httpClient,
        string route, TRequest request) =>
        (await (await httpClient.PostAsJsonAsync(route, request)).EnsureSuccessStatusCode().Content
            .ReadFromJsonAsync<TResponse>())!;
}
