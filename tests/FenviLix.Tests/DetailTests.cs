/*
 * Opens record pages the way the grid does, by navigating to the detail address with module type,
 * contract type and title in the query, and checks what DetailManager renders: title, sections,
 * field labels and values, dropdown labels, hidden fields and the attachment list. Open signs in,
 * registers WindowsFileSaver as IFileSaver and waits until a given text appears. Fields turns the
 * rendered fields into a label-to-value map. The last test uploads two files, downloads them
 * through the file saver into a temp folder and compares their bytes.
 */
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

    // Opens /DetailsForm/{id}?… as the grid does, signed in as jdoe unless a user is given, and waits until the page shows `loaded`.
    async Task<(BunitContext ctx, IRenderedComponent<DetailManager> page)> Open(string id, string query, string loaded, string user = "jdoe", string password = "Contracts#1")
    {
        var (state, api) = await server.SignIn(user, password);
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddSingleton(state);
        ctx.Services.AddSingleton(api);
        ctx.Services.AddSingleton<IFileSaver, WindowsFileSaver>();
        // Navigating before rendering lets the page read the query from the current address; the
        // id is also passed as a parameter.
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo($"/DetailsForm/{id}?{query}");
        var page = ctx.Render<DetailManager>(p => p.Add(x => x.Id, id));
        // Contains over the texts needs an element whose whole text equals loaded, e.g. "Type:
        // Lease".
        page.WaitForAssertion(() => Assert.Contains(loaded, page.FindAll("p, .detail-field span").Select(e => e.TextContent)), TimeSpan.FromSeconds(10));
        return (ctx, page);
    }

    /// <summary>
    /// Keyed by label text; two fields with the same label would make ToDictionary throw.
    /// </summary>
    static Dictionary<string, string> Fields(IRenderedComponent<DetailManager> page) =>
        page.FindAll(".detail-field").ToDictionary(f => f.QuerySelector("label").TextContent, f => f.QuerySelector("span").TextContent);

    [Fact]
    public async Task Detail_page_shows_title_sections_in_order_values_and_dropdown_labels()
    {
        var (ctx, page) = await Open("1002", "moduleType=contracts&contractType=5&title=Laptop%20lease", "Type: Lease");
        using var _ = ctx;
        // The title comes from the query, decoded from "Laptop%20lease".
        Assert.Equal("Laptop lease", page.Find(".section-header h1").TextContent);
        Assert.Equal(new[] { "General", "Vendor", "Terms", "Attachments" }, page.FindAll("legend").Select(l => l.TextContent));
        Assert.Equal(new[] { "Contract ID", "Contract Title", "Contract Type ID", "Status", "Vendor ID",
            "Contract Start Date", "Contract End Date", "Contract Amount", "Auto Renew" }, page.FindAll(".detail-field label").Select(l => l.TextContent));
        var fields = Fields(page);
        // The type shows its label "Lease" instead of id 5, while the amount and the flag show
        // unformatted.
        Assert.Equal(("Laptop lease", "Lease", "88000", "False"), (fields["Contract Title"], fields["Contract Type ID"], fields["Contract Amount"], fields["Auto Renew"]));
    }

    [Fact]
    public async Task Dropdown_labels_come_from_the_signed_in_employees_catalog()
    {
        // The second user can read the catalog, so the label still appears.
        var (ctx, permitted) = await Open("1002", "moduleType=contracts&contractType=5&title=Laptop%20lease", "Type: Lease", "asmith", "Vendors#2");
        using var _ = ctx;
        Assert.Equal("Lease", Fields(permitted)["Contract Type ID"]);
        var (ctx2, other) = await Open("1002", "moduleType=contracts&contractType=5&title=Laptop%20lease", "Type: Lease", "bkeller", "Backup#3");
        using var __ = ctx2;
        Assert.Equal("5", Fields(other)["Contract Type ID"]);   // no rights on tblContracts: no catalog
    }

    [Fact]
    public async Task Hidden_fields_and_fields_of_another_contract_type_stay_out()
    {
        // A request of contract type 5 includes the type-5 field Lease Term.
        var (ctx, lease) = await Open("302", "moduleType=requests&contractType=5&title=Printer%20lease", "Type: Lease");
        using var _ = ctx;
        Assert.Equal(("Lease", "24 months"), (Fields(lease)["Contract Type"], Fields(lease)["Lease Term"]));
        Assert.DoesNotContain("Request GUID", Fields(lease).Keys);     // ShowOnAdd false
        Assert.DoesNotContain("Cancel Reason", Fields(lease).Keys);    // ConditionalCount 1

        var (ctx2, service) = await Open("301", "moduleType=requests&contractType=3&title=New%20cleaning%20vendor", "Type: Service");
        using var __ = ctx2;
        Assert.DoesNotContain("Lease Term", Fields(service).Keys);     // contract type 5 only

        // The grid's module type "employee" finds the registry's "employees"; the GUID field is excluded by name.
        var (ctx3, employee) = await Open("1001", "moduleType=employee&contractType=0&title=Ann%20Lee", "ann.lee@corp.test");
        using var ___ = ctx3;
        Assert.Equal(new[] { "Details", "Attachments" }, employee.FindAll("legend").Select(l => l.TextContent));
        Assert.Equal(new[] { "Employee ID", "Name", "Email", "Department" }, Fields(employee).Keys);
    }

    [Fact]
    public async Task Unknown_record_shows_the_empty_form()
    {
        var (ctx, page) = await Open("9999", "moduleType=requests&contractType=3&title=Detail", "Type: Service");
        using var _ = ctx;
        // An unknown id still renders every label, with empty values and no attachments.
        Assert.Equal("Request ID", page.Find(".detail-field label").TextContent);
        Assert.All(Fields(page).Values, v => Assert.Equal("", v));
        Assert.Empty(page.FindAll("li"));
    }

    [Fact]
    public async Task Upload_lists_the_file_and_Download_saves_it_through_IFileSaver_with_its_bytes()
    {
        CssApiServer.StartApp();
        var folder = Directory.CreateTempSubdirectory().FullName;
        // The file saver writes into this folder, where the loop below reads the saved files.
        Environment.SetEnvironmentVariable("FENVILIX_SAVE_FOLDER", folder);
        // One of records 301 to 304, since Next(1, 5) returns 1 to 4.
        var record = "30" + Random.Shared.Next(1, 5);
        var (ctx, page) = await Open(record, "moduleType=requests&contractType=3&title=Request", "Type: Service");
        using var _ = ctx;

        var docx = new MemoryStream();
        // leaveOpen keeps the stream usable; the archive is written out on dispose, so
        // docx.ToArray is read after this block.
        using (var zip = new ZipArchive(docx, ZipArchiveMode.Create, true))
            zip.CreateEntry("word/document.xml");
        // The CRLF checks that the saved bytes keep the line ending unchanged.
        var text = "plain text\r\nwith two lines";
        // A fresh name keeps earlier uploads to the same record from matching the list checks.
        var name = Guid.NewGuid().ToString("N");
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(text, name + ".txt"));
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("li"), li => li.TextContent.StartsWith(name + ".txt")));
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(docx.ToArray(), name + ".docx"));
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("li"), li => li.TextContent.StartsWith(name + ".docx")));

        // The text file is saved over an older, longer file of that name.
        File.WriteAllText(Path.Combine(folder, name + ".txt"), "an older file of this name, longer than the new one");
        foreach (var (file, bytes) in new[] { (name + ".txt", System.Text.Encoding.UTF8.GetBytes(text)), (name + ".docx", docx.ToArray()) })
        {
            await page.InvokeAsync(() => page.FindAll("li").Single(li => li.TextContent.StartsWith(file)).QuerySelector("button").Click());
            // Once the save is done, the last paragraph ends with the file name; only then are the
            // bytes compared, and they would differ if the older file's tail were left behind.
            page.WaitForAssertion(() => Assert.EndsWith(file, page.FindAll("p").Last().TextContent), TimeSpan.FromSeconds(10));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(folder, file)));
        }
    }
}
