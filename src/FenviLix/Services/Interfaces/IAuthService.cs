/*
 * Sign-in steps that AuthService implements: fetch the server manifest, then request a bearer
 * token that fills AppState.
 */
using FenviLix.Models.Response;

namespace FenviLix.Services.Interfaces
{
    public interface IAuthService
    {
        Task<ManifestResponse> GetManifestAsync(string url);
        Task<string?> GetAuthTokenAsync(string apiUrl, string grantType, string userName, string? password, string authType, string? authId);
    }
}
