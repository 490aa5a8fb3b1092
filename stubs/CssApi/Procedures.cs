// Stand-in CSSAPI server: the stored procedures the program executes (POST /CSSAPI/v2/SP/{guid}/Exec with
// Parameters [{Name, Value}], and StartIndex/length where a procedure pages), answered from the seed data.
using System.Security.Cryptography;
using System.Text;

namespace CssApi;

public class ParameterDto { public string Name { get; set; } public string Value { get; set; } }

public class ExecRequest
{
    public List<ParameterDto> Parameters { get; set; } = new();
    public int? StartIndex { get; set; }
    public int? Length { get; set; }

    public string this[string name] => Parameters.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
}

public class Permissions
{
    // The tables each employee may add to.
    public Dictionary<string, List<string>> Menu { get; set; } = new();
    // Per employee and table, the rights on a record id ("*": any other record of the table).
    public Dictionary<string, Dictionary<string, Dictionary<string, List<string>>>> Records { get; set; } = new();
}

// A field of a table in data/fields.json; Catalog holds the [value, label] pairs of a dropdown and
// ContractType limits the field to one contract type.
public class MetaField
{
    public string DataKey { get; set; }
    public string DisplayName { get; set; }
    public string FieldType { get; set; }
    public string DataType { get; set; }
    public string DataGroup { get; set; }
    public int? OrderNumber { get; set; }
    public int? ConditionalCount { get; set; }
    public bool Required { get; set; }
    public bool Locked { get; set; }
    public bool ShowOnAdd { get; set; } = true;
    public string ContractType { get; set; }
    public List<string[]> Catalog { get; set; }
}

public static class Procedures
{
    // Field metadata of a table seeded in data/fields.json, for a contract type: what the record detail form and
    // the backup's filters read.
    public static IResult Fields(string table, List<MetaField> fields, string contractType) =>
        Results.Json(fields.Where(f => f.ContractType == null || f.ContractType == contractType).Select(f => new
        {
            f.DisplayName, f.FieldType, FieldGUID = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(table + "." + f.DataKey))).ToString(),
            f.Required, f.ShowOnAdd, f.Locked, DefaultValue = (string)null, f.OrderNumber, f.DataGroup, f.ConditionalCount,
            f.DataKey, TableName = table, FieldName = f.DataKey, f.DataType, Options = f.Catalog?.Select(o => o[0]).ToList()
        }));

    public static void MapProcedures(this WebApplication app)
    {
        // Menu permission of an employee on a table.
        app.MapPost("/CSSAPI/v2/SP/CB4995B4-CAD5-4B4F-8D71-93EAF96CE1BB/Exec", (ExecRequest request, Store store) =>
        {
            var tables = store.Read<Permissions>("permissions.json").Menu.GetValueOrDefault(request["EmpID"] ?? "") ?? new();
            return Results.Json(new[] { new Dictionary<string, object> { ["CanAdd"] = tables.Contains(request["TableName"]) } });
        });

        // Record permission of an employee on one record of a table.
        app.MapPost("/CSSAPI/v2/SP/8F916354-1A28-4EA1-B33B-42AB91E3BCAB/Exec", (ExecRequest request, Store store) =>
        {
            var records = store.Read<Permissions>("permissions.json").Records.GetValueOrDefault(request["EmpID"] ?? "")
                ?.GetValueOrDefault(request["TableName"] ?? "");
            var rights = records?.GetValueOrDefault(request["RecID"] ?? "") ?? records?.GetValueOrDefault("*") ?? new();
            return Results.Json(new[] { new Dictionary<string, object>
            {
                ["CanView"] = rights.Contains("CanView"), ["CanEdit"] = rights.Contains("CanEdit"), ["CanDel"] = rights.Contains("CanDel")
            } });
        });

        // The options of a dropdown field: value and label, for an employee with rights on the table; none for others.
        app.MapPost("/CSSAPI/v2/SP/DropdownOptions/Exec", (ExecRequest request, Store store) =>
        {
            var granted = store.Read<Permissions>("permissions.json").Records.GetValueOrDefault(request["EmpID"] ?? "")?.ContainsKey(request["tableName"] ?? "") == true;
            var field = !granted ? null : store.Read<Dictionary<string, List<MetaField>>>("fields.json").GetValueOrDefault(request["tableName"] ?? "")
                ?.FirstOrDefault(f => f.DataKey == request["columnName"]);
            return Results.Json((field?.Catalog ?? new()).Select(o => new { OptionValue = o[0], OptionLabel = o[1] }));
        });
    }
}
