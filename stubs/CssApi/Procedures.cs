// Stand-in CSSAPI server: the stored procedures the program executes (POST /CSSAPI/v2/SP/{guid}/Exec with
// Parameters [{Name, Value}]), answered from the seed data.
namespace CssApi;

public class ParameterDto { public string Name { get; set; } public string Value { get; set; } }

public class ExecRequest
{
    public List<ParameterDto> Parameters { get; set; } = new();

    public string this[string name] => Parameters.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
}

public class Permissions
{
    // The tables each employee may add to.
    public Dictionary<string, List<string>> Menu { get; set; } = new();
}

public static class Procedures
{
    public static void MapProcedures(this WebApplication app)
    {
        // Menu permission of an employee on a table.
        app.MapPost("/CSSAPI/v2/SP/CB4995B4-CAD5-4B4F-8D71-93EAF96CE1BB/Exec", (ExecRequest request, Store store) =>
        {
            var tables = store.Read<Permissions>("permissions.json").Menu.GetValueOrDefault(request["EmpID"] ?? "") ?? new();
            return Results.Json(new[] { new Dictionary<string, object> { ["CanAdd"] = tables.Contains(request["TableName"]) } });
        });
    }
}
