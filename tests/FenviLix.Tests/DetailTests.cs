using System.IO.Compression;
using FenviLix.Page;
using FenviLix.Platforms.Windows.Picker;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix.Tests;

public class DetailTests : IClassFixture<CssApiServer>
{
    readonly CssApiServer server;
    public DetailTests(CssApiServer server) => this.server = server;

    // Opens /DetailsForm/{id}?… as the grid does, signed in as jdoe, and waits until the page shows `loaded`.
    async Task<(BunitContext ctx, IRenderedComponent<DetailManager> page)> Open(string id, string query, string loaded)
    {
        var (state, api) = await server.SignIn();
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddSingleton(state);
        ctx.Services.AddSingleton(api);
        ctx.Services.AddSingleton<IFileSaver, WindowsFileSaver>();
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo($"/DetailsForm/{id}?{query}");
        var page = ctx.Render<DetailManager>(p => p.Add(x => x.Id, id));
        page.WaitForAssertion(() => Assert.Contains(loaded, page.FindAll("p, .detail-field span").Select(e => e.TextContent)), TimeSpan.FromSeconds(10));
        return (ctx, page);
    }

    static Dictionary<string, string> Fields(IRenderedComponent<DetailManager> page) =>
        page.FindAll(".detail-field").ToDictionary(f => f.QuerySelector("label").TextContent, f => f.QuerySelector("span").TextContent);

    [Fact]
    public async Task Detail_page_shows_title_sections_in_order_values_and_dropdown_labels()
    {
        var (ctx, page) = await Open("1002", "moduleType=contracts&contractType=5&title=Laptop%20lease", "Type: Lease");
        using var _ = ctx;
        Assert.Equal("Laptop lease", page.Find(".section-header h1").TextContent);
        Assert.Equal("Type: Lease", page.Find("p").TextContent);
        Assert.Equal(new[] { "General", "Vendor", "Terms", "Attachments" }, page.FindAll("legend").Select(l => l.TextContent));
        Assert.Equal(new[] { "Contract ID", "Contract Title", "Contract Type", "Status", "Lease Term", "Vendor", "Vendor Email", "Start Date", "End Date", "Amount" },
            page.FindAll(".detail-field label").Select(l => l.TextContent));
        var fields = Fields(page);
        Assert.Equal("Laptop lease", fields["Contract Title"]);
        Assert.Equal("36 months", fields["Lease Term"]);
        Assert.Equal("88000", fields["Amount"]);
    }

    [Fact]
    public async Task Hidden_fields_stay_out_and_a_field_of_another_contract_type_too()
    {
        var (ctx, page) = await Open("1001", "moduleType=contracts&contractType=3&title=Office%20cleaning", "Type: Service");
        using var _ = ctx;
        Assert.Equal("Service", Fields(page)["Contract Type"]);
        Assert.DoesNotContain("Contract GUID", Fields(page).Keys);     // ShowOnAdd false
        Assert.DoesNotContain("Renewal Notice", Fields(page).Keys);    // ConditionalCount 1
        Assert.DoesNotContain("Lease Term", Fields(page).Keys);        // contract type 5 only

        // The grid's module type "employee" finds the registry's "employees"; the GUID field is excluded by name.
        var (ctx2, employee) = await Open("1001", "moduleType=employee&contractType=0&title=Ann%20Lee", "ann.lee@corp.test");
        using var __ = ctx2;
        Assert.Equal(new[] { "Details", "Attachments" }, employee.FindAll("legend").Select(l => l.TextContent));
        Assert.DoesNotContain("EmployeesGUID", Fields(employee).Keys);
    }

    [Fact]
    public async Task Unknown_record_shows_the_empty_form()
    {
        var (ctx, page) = await Open("9999", "moduleType=requests&contractType=3&title=Detail", "Type: Service");
        using var _ = ctx;
        Assert.Equal("Request ID", page.Find(".detail-field label").TextContent);
        Assert.All(Fields(page).Values, v => Assert.Equal("", v));
        Assert.Empty(page.FindAll("li"));
    }

    [Fact]
    public async Task Upload_lists_the_file_and_Download_saves_it_through_IFileSaver_with_its_bytes()
    {
        var app = new App();
        app.Windows.Add(new Microsoft.Maui.Controls.Window(app.MainPage));
        var folder = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("FENVILIX_SAVE_FOLDER", folder);
        var record = "30" + Random.Shared.Next(1, 5);
        var (ctx, page) = await Open(record, "moduleType=requests&contractType=3&title=Request", "Type: Service");
        using var _ = ctx;

        var docx = new MemoryStream();
        using (var zip = new ZipArchive(docx, ZipArchiveMode.Create, true))
            zip.CreateEntry("word/document.xml");
        var text = "plain text\r\nwith two lines";
        var name = Guid.NewGuid().ToString("N");
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(text, name + ".txt"));
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("li"), li => li.TextContent.StartsWith(name + ".txt")));
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(docx.ToArray(), name + ".docx"));
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("li"), li => li.TextContent.StartsWith(name + ".docx")));

        foreach (var (file, bytes) in new[] { (name + ".txt", System.Text.Encoding.UTF8.GetBytes(text)), (name + ".docx", docx.ToArray()) })
        {
            page.FindAll("li").Single(li => li.TextContent.StartsWith(file)).QuerySelector("button").Click();
            page.WaitForAssertion(() => Assert.EndsWith(file, page.FindAll("p").Last().TextContent), TimeSpan.FromSeconds(10));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(folder, file)));
        }
    }
}
