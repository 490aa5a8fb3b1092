/*
 * Fetches backup data from the API through the injected AppService: entity lists, entity views and
 * field metadata. Every fetch returns an empty list instead of throwing, so a failed call and an
 * empty result look the same to callers. Field metadata is read in pages of 500, and
 * CloneWithPagination adds the paging keys to a copy of the caller's body for each request.
 */
using FenviLix.Models;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using System.Dynamic;
using System.Net.Http;
using System.Text.Json;
namespace FenviLix.Components
{
    public class DynamicBackup : ComponentBase
    {
        /// <summary>
        /// Field description read from the metadata endpoint; Options stays null unless the
        /// response supplies it.
        /// </summary>
        public sealed class MetaFieldDto
        {
            public string DataKey { get; set; }
            public string FieldName { get; set; }
            public string DisplayName { get; set; }
            public string DataType { get; set; }
            public string FieldType { get; set; }
            public List<string> Options { get; set; }
        }
        /// <summary>
        /// Column description for a view; the nullable length, precision and scale stay null when
        /// the response omits them.
        /// </summary>
        public class MetaViewDto
        {
            public string Name { get; set; } = string.Empty;
            public string DBType { get; set; } = string.Empty;
            public bool IsNullable { get; set; }
            public int OrdinalPosition { get; set; }
            public int? MaxLength { get; set; }
            public int? DataPrecision { get; set; }
            public int? DataScale { get; set; }
        }
        /// <summary>
        /// Set by the Blazor renderer after construction, so it is null on an instance the renderer
        /// did not create.
        /// </summary>
        [Inject]
        private AppService ApiService { get; set; }

        public async Task<List<EntityItem>> GetEntityItemsAsync(string endpoint)
        {
            try
            {
                var response = await ApiService.SendRequest<List<EntityItem>>(endpoint, HttpMethod.Get, null);
                return response ?? new List<EntityItem>();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error fetching entity items: " + ex.Message);
                return new List<EntityItem>();
            }
        }
        public async Task<List<EntityViews>> GetEntityViewsAsync(string endpoint)
        {
            try
            {
                var response = await ApiService.SendRequest<List<EntityViews>>(endpoint, HttpMethod.Get, null);
                return response ?? new List<EntityViews>();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error fetching entity items: " + ex.Message);
                return new List<EntityViews>();
            }
        }

        public async Task<List<MetaFieldDto>> FetchFieldMetaAsync(string endpoint, object baseBody)
        {
            var allFields = new List<MetaFieldDto>();

            try
            {
                // Paging starts at the caller's StartIndex, so a caller that pages as well gets the
                // fields from its page on rather than the first page again.
                int startIndex = (baseBody as ApiRequestBody)?.StartIndex ?? 0;

                while (true)
                {
                    var body = CloneWithPagination(baseBody, startIndex, 500);

                    var fields = await ApiService.SendRequest<List<MetaFieldDto>>(endpoint, HttpMethod.Post, body);

                    // An empty page also ends the loop, which covers a total that is an exact
                    // multiple of 500: 1,000 fields take a third request that returns nothing.
                    if (fields == null || !fields.Any())
                        break;

                    allFields.AddRange(fields);

                    // Example: with 1,200 fields the loop posts startIndex 0, 500 and 1000,
                    // receives 500, 500 and 200 rows, and stops after the third page because 200 <
                    // 500.
                    if (fields.Count < 500)
                        break;

                    startIndex += 500;
                }

                return allFields;
            }
            catch (Exception ex)
            {
                // A failure on any page discards the pages already read, so callers get either
                // every field or none.
                Console.Error.WriteLine("Error fetching field meta: " + ex.Message);
                return new List<MetaFieldDto>();
            }
        }

        /// <summary>
        /// Posts a request with only the paging keys and collects the returned view columns; a
        /// reply of fewer than 500 rows, or none, ends the loop, and any exception yields an empty
        /// list.
        /// </summary>
        public async Task<List<MetaViewDto>> FetchFieldMetaAsyncView(string endpoint)
        {
            var allFields = new List<MetaViewDto>();

            try
            {
                int startIndex = 0;

                while (true)
                {
                    var fields = await ApiService.SendRequest<List<MetaViewDto>>(endpoint, HttpMethod.Post, CloneWithPagination(new { }, startIndex, 500));

                    if (fields == null || !fields.Any())
                        break;

                    allFields.AddRange(fields);

                    if (fields.Count < 500)
                        break;

                    startIndex += 500;
                }

                return allFields;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error fetching field meta: " + ex.Message);
                return new List<MetaViewDto>();
            }
        }

        /// <summary>
        /// Round-trips baseBody through JSON into a dictionary, so the caller's object is never
        /// changed and its serialized property names become keys; startIndex and length then
        /// replace any keys of the same name. Values that came from baseBody are JsonElement after
        /// deserializing. A null baseBody leaves dict null, so the indexer throws and
        /// FetchFieldMetaAsync returns an empty list.
        /// </summary>
        private object CloneWithPagination(object baseBody, int start, int length)
        {
            var json = System.Text.Json.JsonSerializer.Serialize(baseBody);
            var dict = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(json);
            dict["startIndex"] = start;
            dict["length"] = length;
            return dict;
        }
    }
}
