using FenviLix.Helpers;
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
}
