// Stand-in for the app's servers: runs ServerHost on http://127.0.0.1:5080, or on the address given by --urls.
var app = Server.ServerHost.Build(args);
app.Start();
Console.WriteLine("Server stand-in listening on " + string.Join(", ", app.Urls));
app.WaitForShutdown();
