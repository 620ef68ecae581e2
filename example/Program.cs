/*
 * Runs a minimal web app that points the resurrector client services at the address in the
 * ResurrectorAddress setting and maps four routes, each passing its route value to one injected
 * IResurrectorService call and returning that call's result.
 */
using NetworkResurrector.Server.Wrapper;
using NetworkResurrector.Server.Wrapper.Services;

var builder = WebApplication.CreateBuilder(args);
builder.Services.UseResurrectorServices(builder.Configuration["ResurrectorAddress"]!);
var app = builder.Build();
app.MapGet("/version", (IResurrectorService resurrector) => resurrector.GetServiceVersion());
app.MapPost("/wake/{macAddress}", (string macAddress, IResurrectorService resurrector) => resurrector.Wake(macAddress));
app.MapPost("/ping/{machine}", (string machine, IResurrectorService resurrector) => resurrector.Ping(machine));
app.MapPost("/shutdown/{machine}", (string machine, IResurrectorService resurrector) => resurrector.Shutdown(machine));
app.Run();
