/*
 * Reads one count for a dashboard tile. Each field name is posted as both attribute and alias,
 * with Length 1, and the first property of the first returned row is read as an integer. Any other
 * reply shape, or any error, gives 0.
 */
using FenviLix.Models;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using System.Dynamic;
using System.Net.Http;
using System.Text.Json.Nodes;

namespace FenviLix.Components
{
    public class DynamicDashboard : ComponentBase
    {
        [Inject]
        private AppService ApiService { get; set; }

        public List<ExpandoObject> Data = new();

        public async Task<int> FetchSummaryAsync(List<string> fieldNames, string endpoint)
        {
            var requestFields = fieldNames
                .Select(f => new FieldRequest { Attribute = f, Alias = f })
                .ToList();

            // Only the first row is read, so one row is requested.
            var requestBody = new { Fields = requestFields, Length = 1 };

            try
            {

                var result = await ApiService.SendRequest<System.Text.Json.JsonDocument>(endpoint, HttpMethod.Post, requestBody);
                var root = result.RootElement;
                if (root.ValueKind == System.Text.Json.JsonValueKind.Array && root.GetArrayLength() > 0)
                {
                    var firstItem = root[0];
                    var kvp = firstItem.EnumerateObject().FirstOrDefault();

                    // Example: [{"total": 42}] returns 42; [] or [{"total": "42"}] returns 0.
                    // GetInt32 throws on a number such as 4.5, and the catch turns that into 0.
                    if (kvp.Value.ValueKind == System.Text.Json.JsonValueKind.Number)
                        return kvp.Value.GetInt32();
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("❌ Error obteniendo resumen: " + ex.Message);
            }

            return 0;
        }
    }
}
