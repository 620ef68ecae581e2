/*
 * The test class is its own HttpMessageHandler. Build routes every HttpClient of the wrapper
 * services through this instance, so SendAsync records the method, URI, body and Authorization
 * header of each request and returns a fixed JSON answer. Each test then checks the route and body
 * the wrapper sent and what it parsed back. xUnit makes a new instance per test, so the recorded
 * fields start empty each time.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using NetworkResurrector.Server.Wrapper.Services;
using System.Text.Json;
using Xunit;

namespace NetworkResurrector.Server.Wrapper.Tests;

// Plays the server: records what the wrapper sends and answers _answer.
public class ResurrectorServiceTests : HttpMessageHandler
{
    /// <summary>
    /// One reply serves every call: version tests read "version", while command results take only
    /// success and status.
    /// </summary>
    private const string _answer = """{"version":"1.2","success":true,"status":"done"}""";
    private string _sent = "";
    private string? _authorization;

    private IResurrectorService Build(bool forwardHeaders = true, HttpContext? context = null)
    {
        var services = new ServiceCollection();
        services.UseResurrectorServices("http://localhost/api/", forwardHeaders);
        // Returning this makes the test the primary handler, so requests never reach the network.
        services.ConfigureHttpClientDefaults(b => b.ConfigurePrimaryHttpMessageHandler(() => this));
        var provider = services.BuildServiceProvider().CreateScope().ServiceProvider;
        // A null context stands for no incoming request; otherwise the wrapper can read the
        // request's Authorization header from here.
        provider.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
        return provider.GetRequiredService<IResurrectorService>();
    }

    private void AssertPosted(string route, string body, object result)
    {
        Assert.Equal($"POST http://localhost/api/resurrector/{route} {body}", _sent);
        // Web options give camel-case names. Expecting exactly these two fields shows that the
        // result took success and status from the answer and has no version property.
        Assert.Equal("""{"success":true,"status":"done"}""", JsonSerializer.Serialize(result, JsonSerializerOptions.Web));
    }

    [Fact]
    public async Task GetServiceVersion_GetsSystemVersion()
    {
        Assert.Equal("1.2", (await Build().GetServiceVersion()).Version);
        // The trailing space is there because a GET has no body, so SendAsync appends an empty
        // string.
        Assert.Equal("GET http://localhost/api/system/version ", _sent);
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

    /// <summary>
    /// Cases: forwarding on with a header sends it, forwarding off drops it, and forwarding on with
    /// no incoming header sends none.
    /// </summary>
    [Theory]
    [InlineData(true, "Bearer t", "Bearer t")]
    [InlineData(false, "Bearer t", null)]
    [InlineData(true, null, null)]
    public async Task Authorization_ForwardedOnlyWhenAskedAndPresent(bool forward, string? incoming, string? sent)
    {
        await Build(forward, new DefaultHttpContext { Request = { Headers = { Authorization = incoming } } }).Ping("box");
        Assert.Equal(sent, _authorization);
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        // A request without content is recorded with an empty body.
        var body = request.Content == null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
        _sent = $"{request.Method} {request.RequestUri} {body}";
        _authorization = request.Headers.Authorization?.ToString();
        // A new response defaults to status 200, so any success check in the wrapper passes.
        return new HttpResponseMessage { Content = new StringContent(_answer, null, "application/json") };
    }
}
