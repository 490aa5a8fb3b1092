/*
 * The signed-in session: the manifest, the API base address, the token and the employee id that
 * the auth service fills at login and every page reads afterwards.
 */
using FenviLix.Models.Response;

namespace FenviLix.Services
{
    public class AppState
    {
        public ManifestResponse Manifest { get; set; }
        public string BaseUrl { get; set; }
        public string Token { get; set; }
        public string EmpID { get; set; }
        public bool IsLoggedIn { get; private set; }

        public void Login()
        {
            IsLoggedIn = !string.IsNullOrEmpty(Token);
        }
    }
}
