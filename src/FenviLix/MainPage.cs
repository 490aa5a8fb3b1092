/*
 * Hosts the Blazor UI in a native page: a BlazorWebView loads wwwroot/index.html and mounts the
 * Routes component into the #app element.
 */
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Maui.Controls;

namespace FenviLix
{
    public class MainPage : ContentPage
    {
        public MainPage()
        {
            var blazorWebView = new BlazorWebView { HostPage = "wwwroot/index.html" };
            blazorWebView.RootComponents.Add(new RootComponent { Selector = "#app", ComponentType = typeof(Routes) });
            Content = blazorWebView;
        }
    }
}
