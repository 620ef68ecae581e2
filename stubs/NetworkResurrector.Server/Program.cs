// Stand-in for the NetworkResurrector server: it answers the routes and commands no machine.
using NetworkResurrector.Server.PublishedLanguage.Commands;
using NetworkResurrector.Server.PublishedLanguage.Dto;
using NetworkResurrector.Server.PublishedLanguage.Events;

var app = WebApplication.Create(args);
app.MapGet("/system/version", () => new ServiceVersion { Version = $"{typeof(Program).Assembly.GetName().Version}" });
app.MapPost("/resurrector/wake", (WakeMachine command) =>
    new MachineWaked { Success = true, Status = $"{command.MacAddress} woken" });
app.MapPost("/resurrector/ping", (PingMachine command) =>
    new MachinePinged { Success = true, Status = $"{command.IPAddressOrMachineName} pinged" });
app.MapPost("/resurrector/shutdown", (ShutdownMachine command) =>
    new MachineShutdown { Success = true, Status = $"{command.IPAddressOrMachineName} shut down" });
app.Run();
