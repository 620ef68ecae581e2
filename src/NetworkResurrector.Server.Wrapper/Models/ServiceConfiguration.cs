/*
 * Immutable settings: the server base address and whether incoming request headers are copied onto
 * outgoing calls.
 */
namespace NetworkResurrector.Server.Wrapper.Models;

internal class ServiceConfiguration
{
    public string BaseAddress { get; }
    public bool ForwardHeaders { get; }

    public ServiceConfiguration(string baseAddress, bool forwardHeaders)
    {
        BaseAddress = baseAddress;
        ForwardHeaders = forwardHeaders;
    }
}
