// Stand-in CSSAPI server: the seed data of data/ (users, permissions, the rows of each view in data/views/).
using System.Text.Json;

namespace CssApi;

public record User(string UserName, string Password, string EmpID);

public class Store
{
    public string Folder { get; }
    public List<User> Users { get; }

    public Store(string folder)
    {
        Folder = folder;
        Users = Read<List<User>>("users.json");
    }

    public T Read<T>(string file) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(Folder, file)),
        new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

    // The rows of a view; null when the server has no such view.
    public List<Dictionary<string, JsonElement>> Rows(string view)
    {
        var file = Path.Combine(Folder, "views", view + ".json");
        return File.Exists(file) ? Read<List<Dictionary<string, JsonElement>>>(Path.Combine("views", view + ".json")) : null;
    }
}
