/*
 * Checks sign-in end to end against the fixture server: the AppState and AppService from SignIn,
 * the Login page's success path, error dialog and validation, failed sign-ins that leave no token,
 * and the single-sign-on popup. The AuthId that popup returns can be exchanged for a token only
 * once. Page tests render Login with AddServices and wait for its three input icons before typing.
 * The popup test uses its own NavigationManager to capture where the popup sends the app.
 */
using System.Net;
using System.Text.Json;
using FenviLix.Page;
using FenviLix.Services;
using Microsoft.Maui.Storage;
using FenviLix.Views;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix.Tests;

public class LoginTests : IClassFixture<CssApiServer>
{
    readonly CssApiServer server;
    public LoginTests(CssApiServer server) => this.server = server;

    [Fact]
    public async Task Standard_login_fills_AppState_and_AppService_sends_with_its_token()
    {
        var (state, api) = await server.SignIn();
        Assert.Equal(server.Url, state.BaseUrl);
        Assert.Equal("17882", state.EmpID);
        Assert.NotNull(state.Token);
        Assert.Equal("No", state.Manifest.BackupManagerComponent);
        // The request carries the state's token; without one the server answers 401, as a later
        // test shows.
        var count = await api.SendRequest<JsonDocument>("/CSSAPI/v2/vw_Contracts_All/Get", HttpMethod.Post,
            new { Fields = new[] { new { Attribute = "COUNT", Alias = "COUNT" } }, Length = 1 });
        // The count comes back as an array of one object under the COUNT alias.
        Assert.Equal(3, count.RootElement[0].GetProperty("COUNT").GetInt32());
    }

    // The login page, once its text boxes have been created and given their icons.
    static IRenderedComponent<Login> Open(BunitContext ctx)
    {
        var page = ctx.Render<Login>();
        // Waiting for all three icons ensures the inputs exist before a test types into them.
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll(".e-input-group-icon").Count));
        return page;
    }

    /// <summary>
    /// Values fill the inputs in order (address, user, password); inputs past the given values keep
    /// what they hold.
    /// </summary>
    static IRenderedComponent<Login> Submit(BunitContext ctx, params string[] values)
    {
        var page = Open(ctx);
        var inputs = page.FindAll("form input.e-input");
        for (var i = 0; i < values.Length; i++) inputs[i].Change(values[i]);
        page.Find("form").Submit();
        return page;
    }

    [Fact]
    public async Task Login_page_signs_in_and_remembers_the_url_and_user()
    {
        using var ctx = new BunitContext();
        var state = new AppState();
        CssApiServer.AddServices(ctx, state);
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        var page = Open(ctx);
        // Remember is ticked before submitting, so the address and the user are stored.
        page.Find("input[type=checkbox]").Change(true);
        var inputs = page.FindAll("form input.e-input");
        inputs[0].Change(server.Url);
        inputs[1].Change("asmith");
        inputs[2].Change("Vendors#2");
        page.Find("form").Submit();
        // Polls until the page has navigated to data-assistance.
        await CssApiServer.Eventually(() => nav.Uri.EndsWith("/data-assistance"));
        Assert.True(state.IsLoggedIn);
        Assert.Equal("20451", state.EmpID);
        // The user name is stored under "login_username".
        Assert.Equal("asmith", await SecureStorage.GetAsync("login_username"));

        // A second render prefills the address and the user, leaves the password empty and keeps
        // Remember ticked.
        var again = Open(ctx);
        Assert.Equal(new[] { server.Url, "asmith", "" }, again.FindAll("form input.e-input").Select(i => i.GetAttribute("value") ?? ""));
        Assert.True(again.Find("input[type=checkbox]").HasAttribute("checked"));
    }

    [Fact]
    public void Login_page_shows_the_error_dialog_or_the_validation_messages()
    {
        using var ctx = new BunitContext();
        CssApiServer.AddServices(ctx, new AppState());
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        var page = Submit(ctx, server.Url, "jdoe", "wrong");
        page.WaitForAssertion(() => Assert.Contains("The password is incorrect", page.Find(".e-dialog").TextContent), TimeSpan.FromSeconds(10));
        // A failed sign-in stays on the root page.
        Assert.EndsWith("/", nav.Uri);

        // A mistyped address: no token, the same error dialog.
        var typo = Submit(ctx, "http://contracts server", "jdoe", "Contracts#1");
        typo.WaitForAssertion(() => Assert.Contains("The password is incorrect", typo.Find(".e-dialog").TextContent), TimeSpan.FromSeconds(10));

        // Only the address is given and the user is blank, so validation stops the submit before
        // any dialog.
        var empty = Submit(ctx, server.Url, "");
        Assert.Contains("Username is required", empty.Find(".validation-errors").TextContent);
        Assert.Empty(empty.FindAll(".e-dialog"));
    }

    [Fact]
    public async Task Wrong_password_or_unreachable_server_gives_no_token_and_no_session()
    {
        var (state, _) = await server.SignIn("jdoe", "wrong");
        // A wrong password yields no token, and Login on that state does not start a session.
        Assert.Null(state.Token);
        state.Login();
        Assert.False(state.IsLoggedIn);
        // Without a token the server refuses data requests.
        var anonymous = await new HttpClient().PostAsync(server.Url + "/CSSAPI/v2/vw_Contracts_All/Get", new StringContent("{}"));
        Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);

        var auth = new AuthService(new HttpClient(), state);
        // An unreachable server still yields a manifest object, and asking its ApiUrl for a token
        // returns null instead of throwing.
        var manifest = await auth.GetManifestAsync("http://127.0.0.1:9");
        Assert.Null(await auth.GetAuthTokenAsync(manifest.ApiUrl, "password", "jdoe", "Contracts#1", "stored-proc", null));
    }

    /// <summary>
    /// Records the first navigation target; TrySetResult ignores any later ones.
    /// </summary>
    class Navigation : NavigationManager
    {
        public TaskCompletionSource<string> Target = new();
        public Navigation() => Initialize("http://app/", "http://app/login");
        protected override void NavigateToCore(string uri, bool forceLoad) => Target.TrySetResult(uri);
    }

    [Fact]
    public async Task Sso_popup_returns_to_login_with_an_AuthId_that_buys_one_token()
    {
        CssApiServer.StartApp();
        var nav = new Navigation();
        // The popup signs in, closes itself and sends the app back to the login page with UserName
        // and AuthId in the query.
        var popup = new ModalPopup(server.Url, nav);
        new PopupService().ShowPopup(popup);
        var target = new Uri(new Uri("http://app/"), await nav.Target.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.False(popup.IsOpen);
        Assert.Equal("/login", target.AbsolutePath);
        var query = System.Web.HttpUtility.ParseQueryString(target.Query);

        var state = new AppState();
        var auth = new AuthService(new HttpClient(), state);
        // The first exchange of the AuthId returns a token and fills EmpID; the second returns
        // null.
        Assert.NotNull(await auth.GetAuthTokenAsync(server.Url, "csscustomfp", query["UserName"], null, "stored-proc", query["AuthId"]));
        Assert.Equal("17882", state.EmpID);
        Assert.Null(await auth.GetAuthTokenAsync(server.Url, "csscustomfp", query["UserName"], null, "stored-proc", query["AuthId"]));
    }
}
