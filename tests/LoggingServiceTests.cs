/*
 * Tests LoggingService.Test against loopback URLs passed through the process-wide
 * LOGGING_SERVICE_URL variable: one test serves the request and checks the posted body and X-Topic
 * header, the other expects WebException when nothing listens.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LoggingServiceForInstallShield;
using Xunit;

public class LoggingServiceTests
{
    /// <summary>
    /// Binding port 0 lets the OS pick a free port, which is released before use.
    /// </summary>
    static string FreeUrl()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    [Fact]
    public async Task TestPostsTheTestEventAndReturnsTrueOnSuccess()
    {
        var url = FreeUrl();
        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Environment.SetEnvironmentVariable("LOGGING_SERVICE_URL", url);
        // Test runs on another thread because this thread must accept the request.
        var result = Task.Run(() => new LoggingService().Test());
        var context = await listener.GetContextAsync();
        var body = new StreamReader(context.Request.InputStream).ReadToEnd();
        // Test only returns after this response is closed.
        context.Response.Close();
        Assert.True(await result);
        Assert.NotNull(context.Request.Headers["X-Topic"]);
        Assert.Contains("\"eventName\":\"TestFromInstallShield\"", body);
    }

    [Fact]
    public void TestThrowsWebExceptionWhenTheServiceCannotBeReached()
    {
        Environment.SetEnvironmentVariable("LOGGING_SERVICE_URL", FreeUrl());
        Assert.Throws<WebException>(() => new LoggingService().Test());
    }
}
