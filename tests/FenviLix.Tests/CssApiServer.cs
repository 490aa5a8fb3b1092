using FenviLix.Services;
using Microsoft.AspNetCore.Mvc.Testing;

namespace FenviLix.Tests;

// The stand-in CSSAPI server on a loopback port, shared by the tests of a class.
public class CssApiServer : WebApplicationFactory<Program>
{
    public CssApiServer()
    {
        UseKestrel(0);
        StartServer();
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
}
