// Stand-in for the phone: starts the app and reads the user's commands from standard input.
using WELNOVEX.HeadlessHost;

var folder = Environment.GetEnvironmentVariable("WELNOVEX_HOST_DATA")
             ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".welnovex-host");
var app = HeadlessApp.Start(folder);
Console.Write(app.Screen());
Console.Write("> ");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (!Console.IsInputRedirected || line.Length > 0) Console.WriteLine();
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Console.Write(app.Run(line));
    Console.Write("> ");
}
Console.WriteLine();
