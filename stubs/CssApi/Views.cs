// Stand-in CSSAPI server: POST /CSSAPI/v2/{view}/Get over the seed rows of a view: a lone COUNT field
// asks for the number of rows; otherwise the requested fields under their aliases, filtered by the Clause rules and
// paged by StartIndex/length.
using System.Globalization;
using System.Text.Json;

namespace CssApi;

public class FieldDto { public string Attribute { get; set; } public string Alias { get; set; } }

public class RuleDto
{
    public string Field { get; set; }
    public string Operator { get; set; }
    public JsonElement Value { get; set; }
    public string Condition { get; set; }
    public List<RuleDto> Rules { get; set; }
}

public class GetRequest
{
    public List<FieldDto> Fields { get; set; }
    public int? StartIndex { get; set; }
    public int? Length { get; set; }
    public RuleDto Clause { get; set; }
}

public static class Views
{
    public static void MapViews(this WebApplication app)
    {
        IResult Get(string view, GetRequest request, Store store)
        {
            var rows = store.Rows(view);
            if (rows == null)
                return Results.NotFound();
            var found = rows.Where(r => request?.Clause == null || Matches(r, request.Clause)).ToList();
            var fields = request?.Fields ?? new();
            if (fields.Count == 1 && fields[0].Attribute == "COUNT")
                return Results.Json(new[] { new Dictionary<string, object> { [fields[0].Alias ?? "COUNT"] = found.Count } });
            var page = found.Skip(request?.StartIndex ?? 0).Take(request?.Length ?? found.Count);
            return Results.Json(page.Select(r => fields.Count == 0 ? r.ToDictionary(p => p.Key, p => (object)p.Value)
                : fields.ToDictionary(f => f.Alias ?? f.Attribute, f => r.TryGetValue(f.Attribute, out var v) ? (object)v : null)));
        }
        app.MapPost("/CSSAPI/v2/{view}/Get", Get);
    }

    // A group of rules (Condition AND/OR) or one rule: Field Operator Value.
    public static bool Matches(IReadOnlyDictionary<string, JsonElement> row, RuleDto rule)
    {
        if (rule.Rules is { Count: > 0 })
            return string.Equals(rule.Condition, "or", StringComparison.OrdinalIgnoreCase)
                ? rule.Rules.Any(r => Matches(row, r)) : rule.Rules.All(r => Matches(row, r));
        if (string.IsNullOrEmpty(rule.Field))
            return true;
        var text = row.TryGetValue(rule.Field, out var cell) && cell.ValueKind != JsonValueKind.Null ? cell.ToString() : "";
        var wanted = rule.Value.ValueKind is JsonValueKind.Undefined or JsonValueKind.Null ? "" : rule.Value.ToString();
        var compare = decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var a)
            && decimal.TryParse(wanted, NumberStyles.Any, CultureInfo.InvariantCulture, out var b) ? a.CompareTo(b)
            : DateTime.TryParse(text, CultureInfo.InvariantCulture, out var d1) && DateTime.TryParse(wanted, CultureInfo.InvariantCulture, out var d2)
                ? d1.CompareTo(d2) : string.Compare(text, wanted, StringComparison.OrdinalIgnoreCase);
        return rule.Operator?.ToLowerInvariant() switch
        {
            "notequal" => compare != 0,
            "contains" => text.Contains(wanted, StringComparison.OrdinalIgnoreCase),
            "notcontains" => !text.Contains(wanted, StringComparison.OrdinalIgnoreCase),
            "startswith" => text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase),
            "endswith" => text.EndsWith(wanted, StringComparison.OrdinalIgnoreCase),
            "greaterthan" => compare > 0,
            "greaterthanorequal" => compare >= 0,
            "lessthan" => compare < 0,
            "lessthanorequal" => compare <= 0,
            "isempty" or "isnull" => text == "",
            "isnotempty" or "isnotnull" => text != "",
            _ => compare == 0,
        };
    }
}
