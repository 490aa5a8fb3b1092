using FenviLix.Helpers;
using FenviLix.Page;
using Microsoft.Maui.Storage;

namespace FenviLix.Tests;

public class MenuTests
{
    [Fact]
    public async Task Logger_appends_timestamped_lines_to_todays_file()
    {
        var first = "first " + Guid.NewGuid();
        var second = "second " + Guid.NewGuid();
        await Logger.LogAsync(first);
        await Logger.LogAsync(second);
        var lines = File.ReadAllLines(Path.Combine(FileSystem.AppDataDirectory, "FenviLixLog", $"log_{DateTime.Now:yyyyMMdd}.txt"));
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d - first ", lines.Single(l => l.EndsWith(first)));
        Assert.Single(lines, l => l.EndsWith(second));
    }

    [Fact]
    public void Test_page_query_builder_lists_its_columns_and_adds_a_rule()
    {
        using var ctx = new BunitContext();
        var page = ctx.Render<Test>();
        page.Find("button").Click();
        var fields = page.Find(".e-rule-container select").Children.Select(o => o.TextContent).ToList();
        Assert.Equal(new[] { "Employee ID", "First Name", "Title of Courtesy", "Title", "Hire Date", "Country", "City" }, fields);
    }

    [Fact]
    public void Testrazor_button_calls_the_js_file_chooser()
    {
        using var ctx = new BunitContext();
        var openFile = ctx.JSInterop.SetupVoid("openFile");
        ctx.Render<TestPicker>().Find("button").Click();
        openFile.VerifyInvoke("openFile");
    }
}
