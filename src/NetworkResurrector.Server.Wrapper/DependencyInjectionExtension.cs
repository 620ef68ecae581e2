/*
 * Registers the wrapper's services. Every ResurrectorService gets a factory-made HttpClient, one
 * shared singleton configuration and, through the scoped header service, access to the current
 * request's headers.
 */
using Microsoft.Extensions.DependencyInjection;
using NetworkResurrector.Server.Wrapper.Models;
using NetworkResurrector.Server.Wrapper.Services.Internal;
using NetworkResurrector.Server.Wrapper.Services;

namespace NetworkResurrector.Server.Wrapper;

public static class DependencyInjectionExtension
{
    public static void UseResurrectorServices(this IServiceCollection services, string baseAddress,
        bool forwardHeaders = true)
    {
        services.AddSingleton(new ServiceConfiguration(baseAddress, forwardHeaders));
        services.AddHttpContextAccessor();
        services.AddScoped<HttpHeadersService>();

        // The typed-client registration makes ResurrectorService transient, so its constructor
        // runs each time it is resolved.
        services.AddHttpClient<IResurrectorService, ResurrectorService>();
    }
}
