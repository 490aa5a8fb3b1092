// Stand-in for the local "BackupManager Service" that the backup manager posts its jobs to (POST /api/schedule-job on
// the address of setting Scheduler, default http://127.0.0.1:5133, started beside this server). It runs each job it
// is sent at once: reads every entity's rows from the CSSAPI at the job's Baseurl with its token, keeps the rows the
// entity's filter clause selects, writes them to outputFolder/{entity}_{yyyyMMdd_HHmmss}.json, and writes the run's
// log to ~/Documents/FenviLixBackup/Logs/backup_log_{yyyyMMdd_HHmmss}.json (Status Completed or Error, Date, tables).
using System.Net.Http.Headers;
using System.Text.Json;

namespace CssApi;

public class JobFilter { public RuleDto Clause { get; set; } }

public class JobEntity { public string EntityNameForAPI { get; set; } public JobFilter Filter { get; set; } }

public class JobRequest
{
    public string Baseurl { get; set; }
    public string Token { get; set; }
    public string TriggerName { get; set; }
    public List<JobEntity> Entities { get; set; } = new();
    public string OutputFolder { get; set; }
}

public static class Scheduler
{
    static readonly object gate = new();
    static WebApplication service;
    static readonly JsonSerializerOptions indented = new() { WriteIndented = true };

    // Starts the service once per process; when its address is taken, the server runs without it.
    public static void StartScheduler(this WebApplication app)
    {
        lock (gate)
        {
            if (service != null)
                return;
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(app.Configuration["Scheduler"] ?? "http://127.0.0.1:5133");
            service = builder.Build();
            service.MapPost("/api/schedule-job", Run);
            try { service.StartAsync().GetAwaiter().GetResult(); }
            catch (IOException e) { app.Logger.LogWarning("BackupManager Service not started: {Message}", e.Message); }
        }
    }

    static async Task<IResult> Run(JobRequest job)
    {
        var started = DateTime.Now;
        var stamp = started.ToString("yyyyMMdd_HHmmss");
        var tables = new List<object>();
        string error = null;
        try
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", job.Token);
            Directory.CreateDirectory(job.OutputFolder);
            foreach (var entity in job.Entities)
            {
                var response = await http.PostAsJsonAsync($"{job.Baseurl?.TrimEnd('/')}/CSSAPI/v2/{entity.EntityNameForAPI}/Get", new { });
                response.EnsureSuccessStatusCode();
                var rows = await response.Content.ReadFromJsonAsync<List<Dictionary<string, JsonElement>>>();
                var kept = rows.Where(r => entity.Filter?.Clause == null || Keep(r, entity.Filter.Clause)).ToList();
                var file = Path.Combine(job.OutputFolder, $"{entity.EntityNameForAPI}_{stamp}.json");
                await File.WriteAllTextAsync(file, JsonSerializer.Serialize(kept, indented));
                tables.Add(new { Table = entity.EntityNameForAPI, Rows = kept.Count, File = file });
            }
        }
        catch (Exception e)
        {
            error = e.Message;
        }
        var logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FenviLixBackup", "Logs");
        Directory.CreateDirectory(logs);
        var log = new Dictionary<string, object>
        {
            ["Status"] = error == null ? "Completed" : "Error", ["Date"] = started.ToString("s"), ["Job"] = job.TriggerName,
            ["OutputFolder"] = job.OutputFolder, ["Tables"] = tables, ["Message"] = error,
        };
        await File.WriteAllTextAsync(Path.Combine(logs, $"backup_log_{stamp}.json"), JsonSerializer.Serialize(log, indented));
        return error == null ? Results.Text($"{tables.Count} tables backed up to {job.OutputFolder}") : Results.Problem(error);
    }

    // Whether a row passes a clause as the backup page writes it: groups (Condition AND/OR) of rules whose operators
    // are the page's codes (EQUAL, NOT_IN, BETWEEN, BEGINS_WITH, IS_EMPTY, …) and whose lists are joined by commas.
    static bool Keep(Dictionary<string, JsonElement> row, RuleDto rule)
    {
        if (rule.Rules is { Count: > 0 })
            return string.Equals(rule.Condition, "or", StringComparison.OrdinalIgnoreCase)
                ? rule.Rules.Any(r => Keep(row, r)) : rule.Rules.All(r => Keep(row, r));
        var op = (rule.Operator ?? "EQUAL").ToUpperInvariant();
        var text = rule.Value.ValueKind is JsonValueKind.Undefined or JsonValueKind.Null ? "" : rule.Value.ToString();
        var values = text.Split(',');
        bool Is(string matches, string value) =>
            Views.Matches(row, new RuleDto { Field = rule.Field, Operator = matches, Value = JsonSerializer.SerializeToElement(value) });
        return op switch
        {
            _ when op.StartsWith("NOT_") => !Keep(row, new RuleDto { Field = rule.Field, Operator = op[4..], Value = rule.Value }),
            "IN" => values.Any(v => Is("equal", v)),
            "BETWEEN" => Is("greaterthanorequal", values[0]) && Is("lessthanorequal", values[^1]),
            "LESS" or "GREATER" => Is(op.ToLowerInvariant() + "than", text),
            "LESS_OR_EQUAL" or "GREATER_OR_EQUAL" => Is(op.ToLowerInvariant().Replace("_or_", "thanor"), text),
            "BEGINS_WITH" => Is("startswith", text),
            _ => Is(op.Replace("_", "").ToLowerInvariant(), text),
        };
    }
}
