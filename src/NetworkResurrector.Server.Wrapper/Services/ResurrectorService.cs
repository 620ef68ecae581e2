/*
 * Client for the remote server. The constructor points the injected HttpClient at the configured
 * base address, asks for JSON and optionally forwards the caller's Authorization header. Each
 * method then sends one request (a GET for the version, a POST with a command body for wake, ping
 * and shutdown) and returns the reply as the matching result type.
 */
using Netmash.Extensions.Http;
using NetworkResurrector.Server.PublishedLanguage.Commands;
using NetworkResurrector.Server.PublishedLanguage.Dto;
using NetworkResurrector.Server.PublishedLanguage.Events;
using NetworkResurrector.Server.Wrapper.Constants;
using NetworkResurrector.Server.Wrapper.Models;
using NetworkResurrector.Server.Wrapper.Services.Internal;
using System.Net.Http.Headers;

namespace NetworkResurrector.Server.Wrapper.Services;

public interface IResurrectorService
{
    Task<ServiceVersion> GetServiceVersion();
    Task<MachineWaked> Wake(string macAddress);
    Task<MachinePinged> Ping(string ipAddressOrMachineName);
    Task<MachineShutdown> Shutdown(string ipAddressOrMachineName);
}

internal class ResurrectorService : IResurrectorService
{
    private const string _contentType = "application/json";
    private readonly HttpClient _httpClient;

    public ResurrectorService(HttpClient httpClient, ServiceConfiguration configuration,
        HttpHeadersService headersService)
    {
        // new Uri throws if the configured base address is not an absolute URI, so a bad setting
        // surfaces when the service is first resolved.
        httpClient.BaseAddress = new Uri(configuration.BaseAddress);
        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_contentType));

        // ForwardHeaders can be used when external endpoint uses authentication.
        // It passes Authorization header from HttpContext to forwarding request
        if (configuration.ForwardHeaders)
            headersService.SetHeadersFromContext(httpClient);

        _httpClient = httpClient;
    }

    public async Task<ServiceVersion> GetServiceVersion() =>
        await _httpClient.ExecuteGetRequest<ServiceVersion>(ApiRoutes.SystemVersion);

    /// <summary>
    /// The MAC address is passed through unchanged, with no format check in this method.
    /// </summary>
    public async Task<MachineWaked> Wake(string macAddress) =>
        await _httpClient.ExecutePostRequest<MachineWaked, WakeMachine>(
            ApiRoutes.Wake, new WakeMachine { MacAddress = macAddress });

    public async Task<MachinePinged> Ping(string ipAddressOrMachineName) => 
        await _httpClient.ExecutePostRequest<MachinePinged, PingMachine>(
            ApiRoutes.Ping, new PingMachine { IPAddressOrMachineName = ipAddressOrMachineName });

    public async Task<MachineShutdown> Shutdown(string ipAddressOrMachineName) => 
        await _httpClient.ExecutePostRequest<MachineShutdown, ShutdownMachine>(
            ApiRoutes.Shutdown, new ShutdownMachine { IPAddressOrMachineName = ipAddressOrMachineName });
}
