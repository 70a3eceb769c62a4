// Stand-in for the phone that runs the app: it starts the app as Android does, then reads the
// user's commands from standard input, one a line, and after each prints the screen (see README).
// Settings: LANREVIK_BACKEND_URL (the backend, default http://127.0.0.1:5080/) and
// LANREVIK_PHONE_DATA (the phone's storage, default .phone/).
using LanreVik.Phone;

var backendUrl = Environment.GetEnvironmentVariable("LANREVIK_BACKEND_URL") is { Length: > 0 } url ? url : "http://127.0.0.1:5080/";
var dataFolder = Environment.GetEnvironmentVariable("LANREVIK_PHONE_DATA") is { Length: > 0 } data ? data : ".phone";

// What the app writes to its console goes to the phone's log (standard error); the screen goes to
// standard output.
var screen = Console.Out;
Console.SetOut(Console.Error);

using var handset = Handset.WithApp(dataFolder);
using var phone = new PhoneApp(handset, backendUrl.EndsWith('/') ? backendUrl : backendUrl + "/");
var commands = new Commands(phone);
phone.Start();
screen.WriteLine(phone.Opening);
screen.WriteLine(commands.Show());

string line;
while (!commands.Quit && (line = Console.In.ReadLine()) != null)
{
    var answer = commands.Run(line);
    if (answer != null)
    {
        screen.WriteLine("> " + line);
        screen.WriteLine(answer);
    }
}
if (!commands.Quit)
{
    phone.Quit();
}
