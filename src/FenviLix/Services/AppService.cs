/*
 * Sends CSSAPI requests for the pages: relative /CSSAPI/... paths go to the signed-in base address
 * with the session's bearer token. Bodies are JSON with their names as declared; replies are read
 * into the type the caller asks for.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;

namespace FenviLix.Services
{
    /// <summary>
    /// Each request is built by Create, so the base address and bearer token are read from AppState
    /// when it is sent, not when this service is made; a login after construction still takes
    /// effect.
    /// </summary>
    public class AppService : IAppService
    {
        private readonly HttpClient _http;
        private readonly AppState _appState;

        public AppService(HttpClient http, AppState appState)
        {
            _http = http;
            _appState = appState;
        }

        private HttpRequestMessage Create(string endpoint, HttpMethod method, HttpContent content, string separator = "/")
        {
            var request = new HttpRequestMessage(method, _appState.BaseUrl?.TrimEnd('/') + separator + endpoint.TrimStart('/')) { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _appState.Token);
            return request;
        }

        /// <summary>
        /// A null body gives null content, so the request carries no body and no Content-Type
        /// header.
        /// </summary>
        private static HttpContent Json(object? body) =>
            body == null ? null : new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");

        public async Task<T> SendRequest<T>(string endpoint, HttpMethod method, object? body)
        {
            // The response is disposed only when the method ends, after its stream has been read.
            using var response = await _http.SendAsync(Create(endpoint, method, Json(body)));
            // A non-success status throws HttpRequestException before any of the body is read.
            response.EnsureSuccessStatusCode();
            return await JsonSerializer.DeserializeAsync<T>(await response.Content.ReadAsStreamAsync(),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        /// <summary>
        /// The response comes back unchecked and undisposed, so the caller must check its status
        /// and dispose it; null text fields go as empty parts, so all five form parts are always
        /// sent.
        /// </summary>
        public async Task<HttpResponseMessage> SendMultipartRequest(string endpoint, HttpMethod method, Stream fileStream, string fileName, string registerId, string employeeId, string filterFieldName, string moduleType)
        {
            var form = new MultipartFormDataContent
            {
                { new StreamContent(fileStream), "File", fileName },
                { new StringContent(registerId ?? ""), "RegisterId" },
                { new StringContent(employeeId ?? ""), "EmployeeID" },
                { new StringContent(filterFieldName ?? ""), "FilterFieldName" },
                { new StringContent(moduleType ?? ""), "ModuleType" }
            };
            return await _http.SendAsync(Create(endpoint, method, form));
        }

        /// <summary>
        /// ResponseHeadersRead lets the call return as soon as the headers arrive, leaving the body
        /// to be streamed; the caller owns the response and must dispose it.
        /// </summary>
        public async Task<HttpResponseMessage?> SendRawAsync(string endpoint, HttpMethod method, object body, string separator)
        {
            return await _http.SendAsync(Create(endpoint, method, Json(body), separator), HttpCompletionOption.ResponseHeadersRead);
        }
    }
}
