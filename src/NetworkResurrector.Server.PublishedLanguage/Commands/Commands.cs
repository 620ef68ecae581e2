/*
 * Request bodies for the wake, ping and shutdown commands; each target string defaults to empty
 * rather than null.
 */
namespace NetworkResurrector.Server.PublishedLanguage.Commands;

public class WakeMachine
{
    public string MacAddress { get; set; } = "";
}

public class PingMachine
{
    public string IPAddressOrMachineName { get; set; } = "";
}

public class ShutdownMachine
{
    public string IPAddressOrMachineName { get; set; } = "";
}
