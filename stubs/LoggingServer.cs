// Stand-in for the logging service: takes the posted JSON, prints the X-Topic header and each event's name,
// answers 200, or 400 for a body that doesn't parse or has no "events". Runs until killed.
using System.Net;
using System.Text.Json;

var listener = new HttpListener();
listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
listener.Start();
while (true)
{
    var context = listener.GetContext();
    try
    {
        using var body = JsonDocument.Parse(context.Request.InputStream);
        foreach (var entry in body.RootElement.GetProperty("events").EnumerateArray())
            Console.WriteLine($"{context.Request.Headers["X-Topic"]} {entry.GetProperty("eventName")}");
    }
    catch
    {
        context.Response.StatusCode = 400;
    }
    context.Response.Close();
}
