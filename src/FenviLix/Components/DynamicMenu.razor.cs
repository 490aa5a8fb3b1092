/*
 * Posts a request body to a backend endpoint through the injected service, reads the JSON reply as
 * a list of rows, and returns only the first row as a name-to-value map. An empty reply, a null
 * list or any exception all produce an empty map, so the method never returns null.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using FenviLix.Services;
using System.IdentityModel.Tokens.Jwt;
using System;
using System.Linq;
using CommunityToolkit.Maui.Views;

namespace FenviLix.Components;


	public class DynamicMenu : ComponentBase
	{

		[Inject] private AppService ApiService { get; set; }
		
		[Parameter] public string Endpoint { get; set; }
		[Parameter] public string RecordId { get; set; }

		public async Task<Dictionary<string, object>> FetchPermissionsValuesAsync(string endpoint, object body)
		{
			
			try
			{
				using var jsonDoc = await ApiService.SendRequest<JsonDocument>(endpoint, HttpMethod.Post, body);

				// The reply's root must be a JSON array of objects; any other shape throws here
				// and ends in the catch below. Values typed as object come back as JsonElement, so
				// callers must read them as such.
				var rawValues = JsonSerializer.Deserialize<List<Dictionary<string, object>>>(jsonDoc.RootElement, new JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = true
				});

			
				var firstRow = rawValues?.FirstOrDefault();
				return firstRow ?? new Dictionary<string, object>();
			
			
			
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine($"Error fetching field values: {ex.Message}");
				return new Dictionary<string, object>();
			}
		}
		
	}
