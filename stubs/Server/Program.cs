// The stand-in for the app's web servers: starts it from the command line (see WebStandIn.cs).
//   dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 --data DIR
// --urls defaults to http://127.0.0.1:5080; --data defaults to the folder `data` beside the build
// output (bin/.../data), so it never mixes with the Unity stand-in's ./data.
var settings = new ConfigurationBuilder().AddCommandLine(args).Build();
var data = Path.GetFullPath(settings["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
var app = WebStandIn.Start(settings["urls"] ?? "http://127.0.0.1:5080", data);
Console.WriteLine($"Web stand-in on {string.Join(", ", app.Urls)}, data folder {data}");
app.WaitForShutdown();
