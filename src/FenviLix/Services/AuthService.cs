/*
 * Reads the deployment manifest from the address the user typed and asks the API for a token. A
 * granted token fills AppState: manifest, base address, token and the EmpID claim it carries.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Json;
using FenviLix.Models.Response;
using FenviLix.Services.Interfaces;

namespace FenviLix.Services
{
    public class AuthService : IAuthService
    {
        private readonly HttpClient _http;
        private readonly AppState _appState;

        public AuthService(HttpClient http, AppState appState)
        {
            _http = http;
            _appState = appState;
        }

        public async Task<ManifestResponse> GetManifestAsync(string url)
        {
            try
            {
                _appState.Manifest = await _http.GetFromJsonAsync<ManifestResponse>($"{url?.TrimEnd('/')}/manifest");
            }
            catch (Exception ex) when (ex is HttpRequestException or InvalidOperationException or NotSupportedException or System.Text.Json.JsonException)
            {
                // An unreachable address gives an empty manifest, so the token request fails as a login error.
                _appState.Manifest = new ManifestResponse();
            }
            return _appState.Manifest;
        }

        public async Task<string?> GetAuthTokenAsync(string apiUrl, string grantType, string userName, string? password, string authType, string? authId)
        {
            _appState.Token = null;
            if (string.IsNullOrEmpty(apiUrl))
                return null;
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = grantType,
                ["username"] = userName ?? "",
                ["password"] = password ?? "",
                ["auth_type"] = authType,
                ["authid"] = authId ?? ""
            });
            using var response = await _http.PostAsync($"{apiUrl.TrimEnd('/')}/token", form);
            if (!response.IsSuccessStatusCode)
                return null;
            var token = (await response.Content.ReadFromJsonAsync<Dictionary<string, object>>())?["access_token"]?.ToString();
            _appState.BaseUrl = apiUrl;
            _appState.Token = token;
            _appState.EmpID = new JwtSecurityTokenHandler().ReadJwtToken(token).Claims.FirstOrDefault(c => c.Type == "EmpID")?.Value;
            return token;
        }
    }
}
