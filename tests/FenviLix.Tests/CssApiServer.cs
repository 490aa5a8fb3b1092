using System.Runtime.CompilerServices;
using FenviLix.Services;
using FenviLix.Services.Interfaces;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace FenviLix.Tests;

// The stand-in CSSAPI server on a loopback port, shared by the tests of a class.
public class CssApiServer : WebApplicationFactory<Program>
{
    public CssApiServer()
    {
        UseKestrel();
        StartServer();
    }

    // The port is the program's own --urls setting, as README starts it: UseKestrel(0) would set it from this thread
    // after the entry point has built its host, racing the entry point's app.Run().
    protected override IHost CreateHost(IHostBuilder builder)
    {
        builder.ConfigureHostConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string> { ["urls"] = "http://127.0.0.1:0" }));
        return base.CreateHost(builder);
    }

    public string Url => ClientOptions.BaseAddress.ToString().TrimEnd('/');

    // Signs a seed user in through the program's AuthService, as the login page does.
    public async Task<(AppState state, AppService api)> SignIn(string user = "jdoe", string password = "Contracts#1")
    {
        var state = new AppState();
        var auth = new AuthService(new HttpClient(), state);
        var manifest = await auth.GetManifestAsync(Url);
        await auth.GetAuthTokenAsync(manifest.ApiUrl, "password", user, password, "stored-proc", null);
        return (state, new AppService(new HttpClient(), state));
    }

    // The MAUI application with its window, as the WinUI app creates it: one for the run, as the classes share Application.Current.
    static readonly Lazy<Microsoft.Maui.Controls.Application> app = new(() =>
    {
        var created = new App();
        created.Windows.Add(new Microsoft.Maui.Controls.Window(created.MainPage));
        return created;
    });
    public static void StartApp() => _ = app.Value;

    // Waits until a condition that no render announces (a navigation, a file) holds.
    public static async Task Eventually(Func<bool> condition)
    {
        for (var i = 0; !condition(); i++)
        {
            Assert.True(i < 200, "condition not met within 10 s");
            await Task.Delay(50);
        }
    }

    // The services the pages inject, as MauiProgram registers them, over the given session.
    public static void AddServices(BunitContext ctx, AppState state)
    {
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddSingleton(new HttpClient());
        ctx.Services.AddSingleton(state);
        ctx.Services.AddSingleton<IAuthService, AuthService>();
        ctx.Services.AddSingleton<AppService>();
        ctx.Services.AddSingleton<IAppService>(sp => sp.GetRequiredService<AppService>());
        ctx.Services.AddSingleton<PopupService>();
    }
}

static class TestEnvironment
{
    // The app data folder (SecureStorage, logs) of a test run is a temporary one, not the user's.
    [ModuleInitializer]
    internal static void Initialize() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("fenvilix-data").FullName);
}
