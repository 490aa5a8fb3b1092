/*
 * The server's tables (entities) and views as the backup page lists and picks them, the filter a
 * backup job sends for each table, and the CSSAPI paths built from a view's name.
 */
namespace FenviLix.Models
{
    public class EntityItem
    {
        public string EntityName { get; set; }
        public string EntityNameForAPI { get; set; }
        public string EntityNameDisplay { get; set; }
    }

    public class EntityViews
    {
        public string ViewName { get; set; }
        public string ViewNameDisplay { get; set; }
    }

    // One option of the table picker: its label, its API name and its group ("Entities" or "Views").
    public class EntitiesModels
    {
        public string Display { get; set; }
        public string Api { get; set; }
        public string Group { get; set; }
    }

    public class MetaFilterRequest
    {
        public ClauseDto Clause { get; set; }
    }

    public class ClauseDto
    {
        public string Condition { get; set; }
        public List<RuleDto> Rules { get; set; } = new();
    }

    public class RuleDto
    {
        public string Id { get; set; }
        public string Field { get; set; }
        public string Type { get; set; }
        public string Input { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
    }

    public static class GlobalEndpoints
    {
        public static string MetaDataFieldsViews(string viewName) => $"/CSSAPI/v2/Views/{Uri.EscapeDataString(viewName)}/Fields";
    }
}
