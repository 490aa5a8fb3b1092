// Stand-in CSSAPI server: what the backup manager reads. GET /CSSAPI/v2/EntityList and /CSSAPI/v2/Views/ViewList
// (data/catalog.json), the columns of a view (POST /CSSAPI/v2/Views/{view}/Fields, paged by StartIndex/length) and
// the field metadata of a table (SP 971D6089-…, parameter tableName; paged by StartIndex/length when described from
// rows), both described from the seed rows of data/views/ unless data/fields.json describes the table.
using System.Text.Json;

namespace CssApi;

public class EntityDto { public string EntityName { get; set; } public string EntityNameForAPI { get; set; } public string EntityNameDisplay { get; set; } }

public class ViewDto { public string ViewName { get; set; } public string ViewNameDisplay { get; set; } }

public class Catalog
{
    public List<EntityDto> Entities { get; set; } = new();
    public List<ViewDto> Views { get; set; } = new();
}

public static class Backup
{
    // The SQL type of a seed value: int, decimal, bit, datetime or nvarchar.
    static string SqlType(JsonElement value) => value.ValueKind switch
    {
        JsonValueKind.Number => value.TryGetInt64(out _) ? "int" : "decimal",
        JsonValueKind.True or JsonValueKind.False => "bit",
        JsonValueKind.String when value.TryGetDateTime(out _) => "datetime",
        _ => "nvarchar",
    };

    // The columns of a set of rows in the order of their first appearance, each with the type of its first non-null value.
    static List<(string Name, string Type)> Columns(List<Dictionary<string, JsonElement>> rows) => rows
        .SelectMany(r => r.Where(p => p.Value.ValueKind != JsonValueKind.Null))
        .GroupBy(p => p.Key).Select(g => (g.Key, SqlType(g.First().Value))).ToList();

    public static void MapBackup(this WebApplication app)
    {
        app.MapGet("/CSSAPI/v2/EntityList", (Store store) => Results.Json(store.Read<Catalog>("catalog.json").Entities));
        app.MapGet("/CSSAPI/v2/Views/ViewList", (Store store) => Results.Json(store.Read<Catalog>("catalog.json").Views));

        app.MapPost("/CSSAPI/v2/Views/{view}/Fields", (string view, GetRequest request, Store store) =>
        {
            var rows = store.Rows(view);
            return rows == null ? Results.NotFound() : Results.Json(Columns(rows).Select((c, i) => new
            {
                Name = c.Name, DBType = c.Type, OrdinalPosition = i + 1,
                IsNullable = rows.Any(r => !r.TryGetValue(c.Name, out var v) || v.ValueKind == JsonValueKind.Null),
            }).Skip(request?.StartIndex ?? 0).Take(request?.Length ?? int.MaxValue));
        });

        // Field metadata of a table, named by its EntityName (or its API name).
        app.MapPost("/CSSAPI/v2/SP/971D6089-828F-46D3-951F-7BF1387C5728/Exec", (ExecRequest request, Store store) =>
        {
            var table = request["tableName"];
            var seeded = store.Read<Dictionary<string, List<MetaField>>>("fields.json").GetValueOrDefault(table ?? "");
            if (seeded != null)
                return Procedures.Fields(table, seeded, request["contractType"]);
            var entity = store.Read<Catalog>("catalog.json").Entities.FirstOrDefault(e => e.EntityName == table || e.EntityNameForAPI == table);
            var rows = entity == null ? null : store.Rows(entity.EntityNameForAPI);
            if (rows == null)
                return Results.Json(Array.Empty<object>());
            return Results.Json(Columns(rows).Select((c, i) => new
            {
                DataKey = c.Name, FieldName = c.Name, DisplayName = c.Name.Replace('_', ' '), DataType = c.Type,
                FieldType = c.Type switch { "int" or "decimal" => "Number", "bit" => "Checkbox", "datetime" => "Date", _ => "Text" },
                TableName = entity.EntityName, OrderNumber = i + 1,
            }).Skip(request.StartIndex ?? 0).Take(request.Length ?? int.MaxValue));
        });
    }
}
