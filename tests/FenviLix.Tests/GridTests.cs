/*
 * Renders each module page with the services it injects and checks its grid: headers, first id and
 * total count per module, numeric sorting, date and status display, search, paging past 1000 rows,
 * and what selecting a row does. Open signs in as the default user unless given a state and waits
 * up to 20 seconds for rows. Headers and Column read the rendered header spans and cells. The
 * row-selection tests read BunitNavigationManager's history to see whether and how the page
 * navigated.
 */
using Bunit.Rendering;
using Bunit.TestDoubles;
using FenviLix.Page;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix.Tests;

public class GridTests : IClassFixture<CssApiServer>
{
    readonly CssApiServer server;
    public GridTests(CssApiServer server) => this.server = server;

    // Renders a module page with the services it injects (signed in as jdoe unless a state is given) and waits for its grid.
    async Task<(BunitContext ctx, IRenderedComponent<ContainerFragment> page)> Open(Type type, AppState state = null)
    {
        state ??= (await server.SignIn()).state;
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddSingleton(state);
        ctx.Services.AddSingleton(new AppService(new HttpClient(), state));
        ctx.Services.AddSingleton<HttpClient>();
        // The page type is known only at run time, so it is rendered through a fragment that opens
        // that component.
        var page = ctx.Render(b => { b.OpenComponent(0, type); b.CloseComponent(); });
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("tr.e-row")), TimeSpan.FromSeconds(20));
        return (ctx, page);
    }

    static string[] Headers(IRenderedComponent<ContainerFragment> page) =>
        page.FindAll("th.e-headercell span:first-child").Select(h => h.TextContent).ToArray();

    /// <summary>
    /// The i-th cell of each row, trimmed; 0 is the id column.
    /// </summary>
    static string[] Column(IRenderedComponent<ContainerFragment> page, int i) =>
        page.FindAll("tr.e-row").Select(r => r.Children[i].TextContent.Trim()).ToArray();

    [Fact]
    public async Task Each_module_page_loads_its_rows_and_shows_the_columns_of_its_model()
    {
        // Each entry gives the page type, the expected headers, the id of the first row and the
        // total row count shown in the pager.
        foreach (var (type, headers, firstId, rows) in new (Type, string[], string, int)[]
        {
            (typeof(Contracts), new[] { "Contract_ID", "Contract Title", "Type", "Status", "Vendor", "Email", "Start Date", "End Date", "Amount" }, "1001", 3),
            (typeof(Employee), new[] { "Employee ID", "Name", "Email", "Department" }, "1001", 1005),
            (typeof(PurchaseOrder), new[] { "PO ID", "PO Number", "Vendor", "Status", "Total Amount" }, "501", 4),
            (typeof(Request), new[] { "Request ID", "Title", "Status", "Amount", "Submitted", "Accepted" }, "301", 4),
            (typeof(Solicitation), new[] { "Solicitation ID", "Name", "Type", "Status", "Amount", "Open Date", "Close Date" }, "701", 3),
        })
        {
            var (ctx, page) = await Open(type);
            using var _ = ctx;
            Assert.Equal(headers, Headers(page));
            Assert.Equal(firstId, Column(page, 0)[0]);
            Assert.Contains($"({rows} items)", page.Find(".e-pager").TextContent);
        }
    }

    [Fact]
    public async Task Amounts_sort_as_numbers_dates_show_as_dates_or_empty_statuses_are_coloured_and_search_finds_a_row()
    {
        var (ctx, page) = await Open(typeof(Request));
        using var _ = ctx;
        // Clicking the fourth header sorts by Amount; numeric order gives 800 < 4,200.25 < 9,000 <
        // 56,000, where text order would put "4,200.25" first and "9,000.00" last.
        await page.InvokeAsync(() => page.FindAll("th.e-headercell span")[3].Click());
        Assert.Equal(new[] { "800.00", "4,200.25", "9,000.00", "56,000.00" }, Column(page, 3));
        // Dates show as month-day-year, in the row order of the sort above.
        Assert.Equal(new[] { "11-20-2023", "05-12-2024", "02-01-2024", "01-07-2025" }, Column(page, 4));
        // A missing accepted date shows as an empty cell.
        Assert.Equal(new[] { "", "", "02-10-2024", "" }, Column(page, 5));
        // Each status cell's div carries a class named after its status.
        Assert.Equal(new[] { "status-rejected", "status-pending", "status-accepted", "status-cancelled" },
            page.FindAll("tr.e-row td:nth-child(3) div").Select(d => d.ClassName));
        Assert.Equal("Rejected", Column(page, 2)[0]);
        // Searching for "printer" leaves one row.
        await page.InvokeAsync(() => page.Find("input.e-search").Change("printer"));
        Assert.Equal(new[] { "302" }, Column(page, 0));
    }

    [Fact]
    public async Task A_view_of_more_than_1000_rows_loads_every_page_and_blank_cells_read_NA()
    {
        var (ctx, page) = await Open(typeof(Employee));
        using var _ = ctx;
        // The total of 1005 is only reached if every page of the view is fetched, not just the
        // first 1000 rows.
        Assert.Contains("(1005 items)", page.Find(".e-pager").TextContent);
        // The fourth pager button goes to the last page, whose final row is 2005 and whose blank
        // email shows as N/A.
        await page.InvokeAsync(() => page.FindAll(".e-pager button")[3].Click());
        Assert.Equal("2005", Column(page, 0).Last());
        Assert.Equal("N/A", Column(page, 2).Last());
    }

    [Fact]
    public async Task Selecting_a_permitted_row_opens_its_detail_and_a_denied_one_shows_the_dialog_until_OK()
    {
        var (ctx, page) = await Open(typeof(Request));
        using var _ = ctx;
        var nav = ctx.Services.GetRequiredService<BunitNavigationManager>();
        // The second row is permitted, so the page navigates to its detail with a forced load.
        await page.InvokeAsync(() => page.FindAll("tr.e-row")[1].Click());
        page.WaitForAssertion(() => Assert.Equal("http://localhost/DetailsForm/302?moduleType=requests&contractType=5&title=Printer%20lease", nav.Uri));
        Assert.True(nav.History.Single().Options.ForceLoad);

        // The third row is denied: the dialog shows until OK, and the history keeps only the first
        // navigation.
        await page.InvokeAsync(() => page.FindAll("tr.e-row")[2].Click());
        page.WaitForAssertion(() => Assert.Equal("You do not have permission to view, edit, or delete this record.", page.Find(".e-dialog p").TextContent));
        await page.InvokeAsync(() => page.FindAll(".e-dialog button").Single(b => b.TextContent == "OK").Click());
        Assert.Empty(page.FindAll(".e-dialog"));
        Assert.Single(nav.History);
    }

    [Fact]
    public async Task A_permission_that_cannot_be_read_denies_instead_of_crashing()
    {
        var (state, _) = await server.SignIn();
        var (ctx, page) = await Open(typeof(Contracts), state);
        using var __ = ctx;
        // The token is spoiled after the grid has loaded, so the permission lookup for the clicked
        // row fails; the page shows the denial dialog and does not navigate.
        state.Token = "expired";
        await page.InvokeAsync(() => page.FindAll("tr.e-row")[0].Click());
        page.WaitForAssertion(() => Assert.Equal("Permission Denied", page.Find(".e-dialog .e-dlg-header").TextContent));
        Assert.Empty(ctx.Services.GetRequiredService<BunitNavigationManager>().History);
    }
}
