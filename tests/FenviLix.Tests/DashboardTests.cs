/*
 * Checks the two dashboard pages against the fixture server. DataAssistance enables or disables
 * its six tiles by the signed-in user's permissions and the licence flags, and Dashboard shows six
 * record-count cards that must match what the server's Store holds for each view. Both tests sign
 * in, register services with AddServices and wait for the cards before asserting.
 */
using System.Text.Json;
using CssApi;
using FenviLix.Page;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix.Tests;

public class DashboardTests : IClassFixture<CssApiServer>
{
    readonly CssApiServer server;
    public DashboardTests(CssApiServer server) => this.server = server;

    /// <summary>
    /// Signs in, renders DataAssistance and waits up to 10 seconds for six cards; the caller owns
    /// and disposes the returned context.
    /// </summary>
    async Task<(BunitContext ctx, IRenderedComponent<DataAssistance> page)> Tiles(string user, string password)
    {
        var (state, api) = await server.SignIn(user, password);
        var ctx = new BunitContext();
        CssApiServer.AddServices(ctx, state);
        ctx.Services.AddSingleton(api);
        var page = ctx.Render<DataAssistance>();
        page.WaitForAssertion(() => Assert.Equal(6, page.FindAll(".dashboard-card").Count), TimeSpan.FromSeconds(10));
        return (ctx, page);
    }

    /// <summary>
    /// Each disabled card becomes "title: tooltip", so one assertion covers both which tiles are
    /// off and why.
    /// </summary>
    static string[] Disabled(IRenderedComponent<DataAssistance> page) =>
        page.FindAll(".dashboard-card.disabled-card").Select(c => c.TextContent.Trim() + ": " + c.GetAttribute("title")).ToArray();

    [Fact]
    public async Task Tiles_follow_the_users_permissions_and_the_licence_flags()
    {
        var (ctx, page) = await Tiles("jdoe", "Contracts#1");
        using (ctx)
        {
            // The default user is held back only by licence: two tiles carry a not-licensed
            // tooltip.
            Assert.Equal(new[] { "Solicitations: Solicitations are currently not licensed", "POs: Purchase Orders are currently not licensed" }, Disabled(page));
            // The first tile is enabled and navigates to the Contracts page.
            await page.InvokeAsync(() => page.FindAll(".dashboard-card")[0].Click());
            Assert.EndsWith("/Contracts", ctx.Services.GetRequiredService<NavigationManager>().Uri);
        }

        (ctx, page) = await Tiles("asmith", "Vendors#2");
        using (ctx)
        {
            // The second user lacks rights to four modules, each named in its tooltip.
            Assert.Equal(new[] { "Solicitations: You don't have permission to access Solicitations",
                "POs: You don't have permission to access Purchase Orders", "Requests: You don't have permission to access Requests",
                "Employees: You don't have permission to access Employees" }, Disabled(page));
            var nav = ctx.Services.GetRequiredService<NavigationManager>();
            // Clicking the sixth tile leaves the address at the root.
            await page.InvokeAsync(() => page.FindAll(".dashboard-card")[5].Click());
            Assert.EndsWith("/", nav.Uri);
        }
    }

    [Fact]
    public async Task Record_count_cards_show_what_the_server_counts_in_its_seed_data()
    {
        var (state, api) = await server.SignIn();
        using var ctx = new BunitContext();
        CssApiServer.AddServices(ctx, state);
        ctx.Services.AddSingleton(api);
        var page = ctx.Render<Dashboard>();
        // The placeholder text shows before the counts arrive.
        Assert.Contains("Loading summary cards...", page.Markup);
        page.WaitForAssertion(() => Assert.Equal(6, page.FindAll(".dashboard-card2").Count), TimeSpan.FromSeconds(15));

        var store = server.Services.GetRequiredService<Store>();
        // A view with no rows counts as 0; N0 adds group separators and no decimals, e.g. 1005
        // shows as "1,005" under a comma-grouping culture.
        var expected = new[] { "vw_Contracts_All", "vw_ContractExternalRequest", "vw_Solicitations_All", "vw_PO_view_sum", "vw_VendorCustomers", "Employees" }
            .Select(v => (store.Rows(v)?.Count ?? 0).ToString("N0"));
        Assert.Equal(expected, page.FindAll(".dashboard-total2").Select(t => t.TextContent.Replace("Total Records:", "").Trim()));
        // The titles appear in the same order as the views listed above.
        Assert.Equal(new[] { "Contracts", "Requests", "Solicitation", "POs", "Vendors", "Employees" }, page.FindAll(".dashboard-title2").Select(t => t.TextContent.Trim()));
    }
}
