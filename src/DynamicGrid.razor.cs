/*
 * Loads every row from a back-end endpoint into a grid of string-valued dynamic records, and looks
 * up one employee's rights on one record. FetchDataAsync first calls FetchSummaryAsync for a row
 * count. It then posts page requests of 1000 rows, flattens each value to a string and appends it
 * to Data. Data, Columns, TotalRecords, LoadedRecords and IsGridVisible are replaced or updated as
 * loading goes on, with a re-render after each page. GetRecordPermissionAsync is independent and
 * reads the first returned row into a RecordPermission.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using FenviLix.Services;
using FenviLix.Models;
using System.Text.Json;
using System.Linq;

public class DynamicGrid : ComponentBase
{
    [Inject] private AppService ApiService { get; set; }
    [Inject] private HttpClient Http { get; set; }

    /// <summary>
    /// May be null, so the final refresh is skipped when no grid instance is set.
    /// </summary>
    public SfGrid<ExpandoObject>? Grid;

    public List<ExpandoObject> Data = new();
    public List<string> Columns { get; set; } = new();
    public int TotalRecords = 0;
    public int LoadedRecords = 0;

    public bool IsGridVisible = false;

    /// <summary>
    /// Resets all loaded state, then pages until one of these happens: an empty page, a short page,
    /// a non-array reply, an exception, or the 101st request. This caps a load at 101,000 rows.
    /// </summary>
    public async Task FetchDataAsync(List<string> fieldNames, string endpoint)
    {
        try
        {
            // Each field is requested with an alias equal to its own name, so the returned keys
            // match the requested names.
            var mappedFields = fieldNames.Select(f => new FieldRequest { Attribute = f, Alias = f }).ToList();

            Data = new List<ExpandoObject>();
            Columns = new List<string>();

            int pageSize = 1000;
            int start = 0;
            bool hasMore = true;

            int safetyCounter = 0;

            // 👇 1. Primero obtenemos el total
            var summaryFields = new List<string> { "COUNT" };
            // Uses the same endpoint with the single field COUNT and gets 0 if that call fails.
            TotalRecords = await FetchSummaryAsync(summaryFields, endpoint);

            LoadedRecords = 0;

            await InvokeAsync(StateHasChanged);
            while (hasMore)
            {
                // Start advances by pageSize per page, giving 0, 1000, 2000 and so on.
                var requestBody = new
                {
                    Fields = mappedFields,
                    StartIndex = start,
                    length = pageSize
                };

                try
                {
                    using var respuesta = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, requestBody);
                    var root = respuesta.RootElement;

                    if (root.ValueKind == JsonValueKind.Array)
                    {
                        var batch = root.EnumerateArray()
                            .Select(item => JsonSerializer.Deserialize<ExpandoObject>(item.GetRawText(), new JsonSerializerOptions { PropertyNameCaseInsensitive = true }))
                            .ToList();

                        if (batch.Count == 0)
                        {
                            hasMore = false;
                            break;
                        }

                        // 🔥 Forzar que todas las columnas estén inicializadas como cadena vacía si son null
                        foreach (var record in batch)
                        {
                            var dict = (IDictionary<string, object>)record;
                            // The keys are copied first, because assigning into the dictionary
                            // while enumerating its live Keys collection would throw.
                            foreach (var key in dict.Keys.ToList())
                            {
                                var value = dict[key];

                                if (value == null)
                                {
                                    // Nulls become empty strings, and JsonElement values become
                                    // their text, so 42 is stored as "42". After this loop every
                                    // value the grid sees is a string or an empty string.
                                    dict[key] = "";
                                }
                                else if (value is JsonElement element)
                                {
                                    dict[key] = element.ToString(); // fuerza a string
                                }
                            }
                        }

                        if (!Columns.Any() && batch.Count > 0)
                        {
                            // Columns come only from the first record of the first non-empty page,
                            // so keys that appear only in later records get no column.
                            Columns = ((IDictionary<string, object>)batch.First()).Keys.ToList();
                        }

                        Data.AddRange(batch);

                        LoadedRecords = Data.Count; // 🔥 actualizar total cargado
                        await InvokeAsync(StateHasChanged);

                        // A short page, such as 437 rows, ends the loop. A page of exactly 1000
                        // triggers one more request, which normally comes back empty and stops the
                        // loop.
                        hasMore = batch.Count == pageSize;
                        start += pageSize;
                    }
                    else
                    {
                        hasMore = false;
                    }
                }
                catch (Exception ex)
                {
                    // The failing page is dropped, but the rows loaded before it stay in Data.
                    Console.WriteLine($"Error cargando batch {start}: {ex.Message}");
                    hasMore = false;
                }

                safetyCounter++;
                if (safetyCounter > 100)
                {
                    break;
                }
            }

            // With a count of 2500 and 2500 rows loaded, the grid is shown. If an earlier page
            // failed, the grid stays hidden. If the count call failed and returned 0, the grid is
            // always shown.
            if (LoadedRecords >= TotalRecords)
            {
                IsGridVisible = true;

                // 🔥 Date refresco general al terminar la carga completa
                await InvokeAsync(StateHasChanged);
            }

        }
        finally
        {
            // Re-renders even when an exception escapes the outer block.
            await InvokeAsync(StateHasChanged);
        }

        // Runs only when no exception escaped, since it sits after the finally block.
        if (Grid != null)
        {
            // 🔥 Forzamos a Syncfusion a recalcular al terminar completo
            await Grid.Refresh();
        }
    }

    /// <summary>
    /// Returns the first property of the first returned row as an int, or 0 when anything fails. A
    /// missing, non-numeric or out-of-range value yields 0.
    /// </summary>
    public async Task<int> FetchSummaryAsync(List<string> fieldNames, string endpoint)
    {
        var mappedFields = fieldNames.Select(f => new FieldRequest { Attribute = f, Alias = f }).ToList();

        var requestBody = new
        {
            Fields = mappedFields,
            Length = 1
        };

        try
        {
            using var respuesta = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, requestBody);
            var root = respuesta.RootElement;

            if (root.ValueKind == JsonValueKind.Array && root.GetArrayLength() > 0)
            {
                var firstItem = root[0];
                // When the row has no properties, the default property's value kind is not Number,
                // so the method falls through to 0.
                var firstProp = firstItem.EnumerateObject().FirstOrDefault();

                if (firstProp.Value.ValueKind == JsonValueKind.Number)
                {
                    return firstProp.Value.GetInt32();
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"❌ Error obteniendo resumen: {ex.Message}");
        }

        return 0; // Por defecto si falla
    }

    /// <summary>
    /// Sends the three identifiers as named parameters and maps the CanView, CanEdit and CanDel
    /// booleans from the first row. A missing or non-boolean flag throws, which is caught, so null
    /// covers both an empty result and any failure.
    /// </summary>
    public async Task<RecordPermission?> GetRecordPermissionAsync(string empId, string tableName, string recordId, string endpoint)
    {
        var requestBody = new
        {
            Parameters = new[]
            {
                new { Name = "EmpID", Value = empId },
                new { Name = "TableName", Value = tableName },
                new { Name = "RecID", Value = recordId }
            },
            ReturnResult = true
        };

        try
        {
            using var respuesta = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, requestBody);
            var root = respuesta.RootElement;

            if (root.ValueKind == JsonValueKind.Array && root.GetArrayLength() > 0)
            {
                var primerRegistro = root[0];

                var permission = new RecordPermission
                {
                    CanView = primerRegistro.GetProperty("CanView").GetBoolean(),
                    CanEdit = primerRegistro.GetProperty("CanEdit").GetBoolean(),
                    CanDel = primerRegistro.GetProperty("CanDel").GetBoolean()
                };

                return permission;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error obteniendo permiso para {recordId}: {ex.Message}");
        }

        return null; // si falla
    }

}
