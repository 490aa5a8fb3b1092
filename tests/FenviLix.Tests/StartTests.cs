using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Components;
using FenviLix.Page;

namespace FenviLix.Tests;

public class StartTests
{
    // Starts the stand-in host (stubs/Host) as a user would and collects what it prints until it serves.
    static async Task<(string output, string page)> StartHost(string link)
    {
        // Binding to port 0 lets the OS pick a free port. The listener is stopped so the host can
        // bind that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        // If several builds exist under bin, the Host.dll with the newest write time is used.
        var host = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Host/bin"), "Host.dll", SearchOption.AllDirectories)
            .OrderBy(File.GetLastWriteTimeUtc).Last();
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in new[] { host, "--urls", url, link }) start.ArgumentList.Add(arg);
        using var process = Process.Start(start);
        var output = new System.Text.StringBuilder();
        // Output lines arrive on another thread, so appends and the final read share a lock on the
        // builder.
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        try
        {
            using var http = new HttpClient();
            // The filter rethrows HttpRequestException once i reaches 100, so after about 100
            // failed tries 200 ms apart the test fails instead of waiting forever.
            for (var i = 0; ; i++)
            {
                try
                {
                    var page = await http.GetStringAsync(url + "/");
                    // The extra 300 ms lets lines printed around startup reach the builder before
                    // it is read.
                    await Task.Delay(300);
                    lock (output) return (output.ToString(), page);
                }
                catch (HttpRequestException) when (i < 100) { await Task.Delay(200); }
            }
        }
        finally { process.Kill(true); }
    }

    [Fact]
    public async Task Host_starts_the_WinUI_app_and_serves_the_root_page()
    {
        // The link's id=42 should come back in the host's "App opened with ID: 42" line.
        var (output, page) = await StartHost("myapp://open?id=42");
        Assert.Contains("<div id=\"app\">", page);
        Assert.Contains("_framework/blazor.web.js", page);
        Assert.Contains("App opened with ID: 42", output);
    }

    [Fact]
    public async Task Protocol_link_without_id_prints_no_id()
    {
        var (output, _) = await StartHost("myapp://open");
        Assert.DoesNotContain("App opened with ID", output);
    }

    [Fact]
    public void Root_address_leads_to_login()
    {
        using var ctx = new BunitContext();
        CssApiServer.AddServices(ctx, new Services.AppState());
        ctx.Render<Routes>();
        // The pattern match yields "" when no NavigationManager is registered, so the assertion
        // fails instead of throwing.
        Assert.EndsWith("/login", ctx.Services.GetService(typeof(NavigationManager)) is NavigationManager nav ? nav.Uri : "");
    }

    [Fact]
    public void Counter_raises_the_count_by_one_per_click()
    {
        using var ctx = new BunitContext();
        var page = ctx.Render<Counter>();
        page.Find("button").Click();
        page.Find("button").Click();
        Assert.Contains("Current count: 2", page.Find("p").TextContent);
    }

    [Fact]
    public void FileUpload_cards_open_the_csv_tool_and_the_importer()
    {
        using var ctx = new BunitContext();
        var nav = (NavigationManager)ctx.Services.GetService(typeof(NavigationManager));
        var page = ctx.Render<FileUpload>();
        Assert.Equal(2, page.FindAll(".card").Count);
        Assert.Contains("File Upload", page.Find("h1").TextContent);
        // Button order matters: the first card goes to /CSVForm2 and the second to
        // /JobFileImporter.
        page.FindAll("button")[0].Click();
        Assert.EndsWith("/CSVForm2", nav.Uri);
        page.FindAll("button")[1].Click();
        Assert.EndsWith("/JobFileImporter", nav.Uri);
    }
}
