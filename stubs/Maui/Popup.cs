// Stand-in for CommunityToolkit.Maui's Popup and MAUI's WebView. A shown popup loads its WebView's Source over
// HTTP, following redirects, and raises Navigating for each address it is sent to; a handler may cancel it.
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Controls
{
    public class View
    {
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public WebNavigatingEventArgs(string url) => Url = url;
        public string Url { get; }
        public bool Cancel { get; set; }
    }

    public class WebView : View
    {
        static readonly HttpClient http = new(new HttpClientHandler { AllowAutoRedirect = false });

        public string Source { get; set; }
        public event EventHandler<WebNavigatingEventArgs> Navigating;

        /// <summary>
        /// Nothing is displayed, unlike MAUI's WebView: the page is only fetched, and an address
        /// that does not start with http ends the load after its Navigating event.
        /// </summary>
        internal async Task LoadAsync()
        {
            for (var url = Source; url != null;)
            {
                var args = new WebNavigatingEventArgs(url);
                Navigating?.Invoke(this, args);
                if (args.Cancel || !url.StartsWith("http"))
                    return;
                using var response = await http.GetAsync(url);
                url = response.Headers.Location == null ? null : new Uri(new Uri(url), response.Headers.Location).ToString();
            }
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    public class Popup : View
    {
        public View Content { get; set; }
        public bool IsOpen { get; internal set; }

        public void Close() => IsOpen = false;
    }

    public static class PopupExtensions
    {
        public static void ShowPopup<TPopup>(this Page page, TPopup popup) where TPopup : Popup
        {
            popup.IsOpen = true;
            if (popup.Content is WebView webView)
                _ = webView.LoadAsync().ContinueWith(t => Console.Error.WriteLine("Popup web view: " + t.Exception?.GetBaseException().Message), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
