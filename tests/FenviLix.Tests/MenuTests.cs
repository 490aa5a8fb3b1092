/*
 * Checks that the logger appends timestamped lines to a dated file, and that several pages render
 * and react to clicks under bUnit. The menu tests use MenuContext, which registers the app's
 * services through CssApiServer.AddServices and adds a ModuleContext singleton and a transient
 * DynamicFileImporter. Choose opens one dropdown of the rendered CommandPalette and clicks an item
 * by its exact text.
 */
using FenviLix.Components;
using FenviLix.Helpers;
using FenviLix.Page;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;

namespace FenviLix.Tests;

public class MenuTests
{
    [Fact]
    public async Task Logger_appends_timestamped_lines_to_todays_file()
    {
        // The GUID suffixes make each message unique, so Single and EndsWith match only this run's
        // lines even when the day's file already holds earlier entries.
        var first = "first " + Guid.NewGuid();
        var second = "second " + Guid.NewGuid();
        await Logger.LogAsync(first);
        await Logger.LogAsync(second);
        // The path is rebuilt from the app data folder and the local date as yyyyMMdd, so it names
        // the file the two calls just appended to.
        var lines = File.ReadAllLines(Path.Combine(FileSystem.AppDataDirectory, "FenviLixLog", $"log_{DateTime.Now:yyyyMMdd}.txt"));
        // The line must begin with a "yyyy-MM-dd HH:mm:ss - " prefix before the message text.
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d - first ", lines.Single(l => l.EndsWith(first)));
        Assert.Single(lines, l => l.EndsWith(second));
    }

    [Fact]
    public void Test_page_query_builder_lists_its_columns_and_adds_a_rule()
    {
        using var ctx = new BunitContext();
        var page = ctx.Render<Test>();
        page.Find("button").Click();
        // The option texts of the new rule's field select must appear in exactly this order.
        var fields = page.Find(".e-rule-container select").Children.Select(o => o.TextContent).ToList();
        Assert.Equal(new[] { "Employee ID", "First Name", "Title of Courtesy", "Title", "Hire Date", "Country", "City" }, fields);
    }

    [Fact]
    public void Support_page_renders_its_heading()
    {
        using var ctx = new BunitContext();
        Assert.Equal("Support", ctx.Render<Support>().Find("h3").TextContent);
    }

    [Fact]
    public void Testrazor_button_calls_the_js_file_chooser()
    {
        using var ctx = new BunitContext();
        // SetupVoid answers the "openFile" interop call, and VerifyInvoke fails the test unless
        // the click made that call.
        var openFile = ctx.JSInterop.SetupVoid("openFile");
        ctx.Render<TestPicker>().Find("button").Click();
        openFile.VerifyInvoke("openFile");
    }

    static BunitContext MenuContext()
    {
        var ctx = new BunitContext();
        CssApiServer.AddServices(ctx, new AppState());
        ctx.Services.AddSingleton<ModuleContext>().AddTransient<DynamicFileImporter>();
        return ctx;
    }

    static void Choose(IRenderedComponent<CommandPalette> bar, string button, string item)
    {
        // "File" maps to the first dropdown and any other name to the fifth, which the test below
        // shows is Tools, so Choose works only for those two buttons.
        bar.FindAll(".e-dropdown-btn")[button == "File" ? 0 : 4].Click();
        bar.FindAll(".e-item").Single(i => i.TextContent == item).Click();
    }

    [Fact]
    public void Menu_bar_shows_on_app_pages_with_one_Tools_button_and_runs_each_items_handler()
    {
        using var ctx = MenuContext();
        // Routes renders for whatever address the NavigationManager holds, so moving to /counter
        // first makes it render an app page that carries the menu bar.
        ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("/counter");
        Assert.NotNull(ctx.Render<Routes>().Find(".menu-bar"));

        var output = new StringWriter();
        // Console.Out is swapped for a StringWriter to capture the Login handler's output, and the
        // finally block restores it even if the click throws.
        var console = Console.Out;
        Console.SetOut(output);
        var bar = ctx.Render<CommandPalette>();
        try { Choose(bar, "File", "Login"); }
        finally { Console.SetOut(console); }
        Assert.Contains("File selected: Login", output.ToString());

        Assert.Equal(new[] { "☰ File", "✏\uFE0F Edit", "? Help", "Profile", "Tools" }, bar.FindAll(".e-dropdown-btn").Select(b => b.TextContent));
        bar.FindAll(".e-dropdown-btn")[4].Click();
        Assert.Equal(new[] { "CSV From Directory", "Settings" }, bar.FindAll(".e-item").Select(i => i.TextContent));
        // Item 0 is "CSV From Directory", which shows the Mass Import heading; choosing Settings
        // afterwards shows the File Upload page.
        bar.FindAll(".e-item")[0].Click();
        Assert.Equal("Mass Import", bar.Find("h1").TextContent);
        Choose(bar, "Tools", "Settings");
        Assert.Equal("File Upload", bar.Find("h1").TextContent);
        Assert.Contains("CSV From Directory", bar.Find(".icon-title").TextContent);
    }
}
