/*
 * The SSO sign-in popup: a web view on the server's SSO page. When the identity provider sends it
 * back to the app's return address, it closes and hands AuthId and UserName to the login page.
 */
using System.Web;
using CommunityToolkit.Maui.Views;
using Microsoft.AspNetCore.Components;
using Microsoft.Maui.Controls;

namespace FenviLix.Views
{
    public class ModalPopup : Popup
    {
        private const string ReturnUrl = "myapp://sso";

        public ModalPopup(string url, NavigationManager navigationManager)
        {
            var webView = new WebView { Source = $"{url?.TrimEnd('/')}/sso?ReturnUrl={Uri.EscapeDataString(ReturnUrl)}" };
            webView.Navigating += (sender, e) =>
            {
                if (!e.Url.StartsWith(ReturnUrl))
                    return;
                e.Cancel = true;
                var query = HttpUtility.ParseQueryString(new Uri(e.Url).Query);
                Close();
                navigationManager.NavigateTo($"/login?AuthId={Uri.EscapeDataString(query["AuthId"] ?? "")}&UserName={Uri.EscapeDataString(query["UserName"] ?? "")}");
            };
            Content = webView;
        }
    }
}
