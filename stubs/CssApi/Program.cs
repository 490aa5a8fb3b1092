// Stand-in for the customer's CSSAPI server and its sign-in: the manifest, the token endpoint, the SSO page and
// the CSSAPI v2 endpoints the program calls, computed from the seed data in data/ (a setting: --Data <folder>).
using System.Text.Json;
using CssApi;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o =>
{
    o.SerializerOptions.PropertyNameCaseInsensitive = true;
    o.SerializerOptions.PropertyNamingPolicy = null;
});
builder.Services.AddSingleton(new Store(builder.Configuration["Data"] ?? Path.Combine(AppContext.BaseDirectory, "data")));
var app = builder.Build();

app.MapSignIn();
app.MapViews();
app.MapAttachments();
app.MapProcedures();
app.MapBackup();
app.StartScheduler();

app.Run();

public partial class Program { }
