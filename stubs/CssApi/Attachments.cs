// Stand-in CSSAPI server: a record's attachments. POST /CSSAPI/v2/{module}/UploadFile (multipart: File, RegisterId,
// EmployeeID, FilterFieldName, ModuleType) stores the file under data/attachments/{module}/{record}/ when the record
// exists in the module's view (data/modules.json), else answers 404. POST /CSSAPI/v2/{module}/Files lists a record's
// files; POST /CSSAPI/v2/{module}/DownloadFile sends one back with its content type and name.
using Microsoft.AspNetCore.StaticFiles;

namespace CssApi;

public record Module(string View, string Key);

public class FileRequest { public string RegisterId { get; set; } public string FileName { get; set; } }

public static class Attachments
{
    public static Dictionary<string, Module> Modules(this Store store) => store.Read<Dictionary<string, Module>>("modules.json");

    public static string Folder(this Store store, string module, string record) =>
        Path.Combine(store.Folder, "attachments", module, Path.GetFileName(record));

    public static void MapAttachments(this WebApplication app)
    {
        app.MapPost("/CSSAPI/v2/{module}/UploadFile", async (string module, HttpRequest request, Store store) =>
        {
            var form = await request.ReadFormAsync();
            var file = form.Files.GetFile("File");
            string record = form["RegisterId"];
            if (!store.Modules().TryGetValue(module, out var m) || file == null
                || !store.Rows(m.View).Any(r => r.TryGetValue(m.Key, out var id) && id.ToString() == record))
                return Results.NotFound($"No {module} record {record}");
            var folder = store.Folder(module, record);
            Directory.CreateDirectory(folder);
            await using var target = File.Create(Path.Combine(folder, Path.GetFileName(file.FileName)));
            await file.CopyToAsync(target);
            return Results.Ok(new { FileName = file.FileName, RegisterId = record });
        }).DisableAntiforgery();

        app.MapPost("/CSSAPI/v2/{module}/Files", (string module, FileRequest request, Store store) =>
        {
            var folder = store.Folder(module, request.RegisterId ?? "");
            return Results.Json(Directory.Exists(folder)
                ? Directory.GetFiles(folder).Order().Select(f => new { FileName = Path.GetFileName(f) }).ToArray() : []);
        });

        app.MapPost("/CSSAPI/v2/{module}/DownloadFile", (string module, FileRequest request, Store store) =>
        {
            var name = Path.GetFileName(request.FileName ?? "");
            var path = Path.Combine(store.Folder(module, request.RegisterId ?? ""), name);
            if (name == "" || !File.Exists(path))
                return Results.NotFound($"No file {name}");
            if (!new FileExtensionContentTypeProvider().TryGetContentType(name, out var type))
                type = "application/octet-stream";
            return Results.File(File.ReadAllBytes(path), type, name);
        });
    }
}
