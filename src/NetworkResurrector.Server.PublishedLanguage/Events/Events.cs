/*
 * Results of the wake, ping and shutdown commands: each pairs a success flag with a status text
 * that defaults to empty.
 */
namespace NetworkResurrector.Server.PublishedLanguage.Events;

public class MachineWaked
{
    public bool Success { get; set; }
    public string Status { get; set; } = "";
}

public class MachinePinged
{
    public bool Success { get; set; }
    public string Status { get; set; } = "";
}

public class MachineShutdown
{
    public bool Success { get; set; }
    public string Status { get; set; } = "";
}
