using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using NetworkResurrector.Server.Wrapper.Services;
using System.Text.Json;
using Xunit;

namespace NetworkResurrector.Server.Wrapper.Tests;

public class ResurrectorServiceTests
{
    private const string _done = """{"success":true,"status":"done"}""";
    private readonly RecordingHandler _server = new();

    private IResurrectorService Build(string answer = _done, bool forwardHeaders = true, string? authorization = null)
    {
        _server.Answer = answer;
        var services = new ServiceCollection();
        services.UseResurrectorServices("http://localhost/api/", forwardHeaders);
        services.ConfigureHttpClientDefaults(b => b.ConfigurePrimaryHttpMessageHandler(() => _server));
        var provider = services.BuildServiceProvider().CreateScope().ServiceProvider;
        provider.GetRequiredService<IHttpContextAccessor>().HttpContext =
            new DefaultHttpContext { Request = { Headers = { Authorization = authorization } } };
        return provider.GetRequiredService<IResurrectorService>();
    }

    private void AssertPosted(string route, string body, object result)
    {
        Assert.Equal($"POST http://localhost/api/resurrector/{route} {body}", _server.Sent);
        Assert.Equal(_done, JsonSerializer.Serialize(result, JsonSerializerOptions.Web));
    }

    [Fact]
    public async Task GetServiceVersion_GetsSystemVersion()
    {
        Assert.Equal("1.2", (await Build("""{"version":"1.2"}""").GetServiceVersion()).Version);
        Assert.Equal("GET http://localhost/api/system/version ", _server.Sent);
    }

    [Fact]
    public async Task Wake_PostsMacAddress() =>
        AssertPosted("wake", """{"macAddress":"00:11:22:33:44:55"}""", await Build().Wake("00:11:22:33:44:55"));

    [Fact]
    public async Task Ping_PostsMachine() =>
        AssertPosted("ping", """{"ipAddressOrMachineName":"box"}""", await Build().Ping("box"));

    [Fact]
    public async Task Shutdown_PostsMachine() =>
        AssertPosted("shutdown", """{"ipAddressOrMachineName":"box"}""", await Build().Shutdown("box"));

    [Theory]
    [InlineData(true, "Bearer t", "Bearer t")]
    [InlineData(false, "Bearer t", null)]
    [InlineData(true, null, null)]
    public async Task Authorization_ForwardedOnlyWhenAskedAndPresent(bool forward, string? incoming, string? sent)
    {
        await Build(_done, forward, incoming).Ping("box");
        Assert.Equal(sent, _server.Authorization);
    }

    private class RecordingHandler : HttpMessageHandler
    {
        public string Answer { get; set; } = "";
        public string Sent { get; private set; } = "";
        public string? Authorization { get; private set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            var body = request.Content == null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
            Sent = $"{request.Method} {request.RequestUri} {body}";
            Authorization = request.Headers.Authorization?.ToString();
            return new HttpResponseMessage { Content = new StringContent(Answer, null, "application/json") };
        }
    }
}
