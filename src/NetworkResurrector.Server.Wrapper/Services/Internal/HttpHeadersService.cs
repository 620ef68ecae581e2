/*
 * Copies selected headers of the current incoming request onto an outgoing HttpClient's default
 * headers. Only Authorization is forwarded, and nothing is added when there is no request context.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;

namespace NetworkResurrector.Server.Wrapper.Services.Internal;

internal class HttpHeadersService(IHttpContextAccessor httpAccessor)
{
    private readonly string[] _headersToForward =
    [
        HeaderNames.Authorization
    ];

    public void SetHeadersFromContext(HttpClient httpClient)
    {
        foreach (var header in _headersToForward)
        {
            // With no HttpContext the value falls back to empty, so the check below skips it and
            // no header is added.
            var value = httpAccessor.HttpContext?.Request.Headers[header] ?? StringValues.Empty;

            if (value != StringValues.Empty)
                httpClient.DefaultRequestHeaders.Add(header, value.ToString());
        }
    }
}
