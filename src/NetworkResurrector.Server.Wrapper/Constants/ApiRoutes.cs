/*
 * Relative route paths for the remote server's version and machine actions, resolved against the
 * HTTP client's base address.
 */
namespace NetworkResurrector.Server.Wrapper.Constants;

internal readonly struct ApiRoutes
{
    public const string SystemVersion = "system/version";
    
    public const string Wake = "resurrector/wake";
    public const string Ping = "resurrector/ping";
    public const string Shutdown = "resurrector/shutdown";
}
