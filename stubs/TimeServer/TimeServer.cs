// Stand-in for the game's time server: answers every GET with the current UTC time as
// MM-dd-yyyy/HH:mm:ss. CoinsRewardInternet's fixed URL reaches it through the standard setting
// http_proxy=http://127.0.0.1:PORT. Start: dotnet run --project stubs/TimeServer -- --urls http://127.0.0.1:PORT
using System;
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class TimeServer
{
    public static void Main(string[] args) => Start(args).WaitForShutdown();

    public static WebApplication Start(params string[] args)
    {
        WebApplication app = WebApplication.Create(args);
        app.Run(context => context.Response.WriteAsync(DateTime.UtcNow.ToString("MM-dd-yyyy/HH:mm:ss", CultureInfo.InvariantCulture)));
        app.Start();
        return app;
    }
}
