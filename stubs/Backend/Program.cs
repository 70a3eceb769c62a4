// The backend stand-in: the server the app talks to, on this machine. The setting
// LANREVIK_BACKEND_URL names where it listens (default http://127.0.0.1:5080/).
using LanreVik.Backend;

var url = Environment.GetEnvironmentVariable("LANREVIK_BACKEND_URL") ?? "http://127.0.0.1:5080/";
var app = await BackendHost.StartAsync(url);
Console.WriteLine("LanreVik backend listening on " + BackendHost.Url(app));
await app.WaitForShutdownAsync();
