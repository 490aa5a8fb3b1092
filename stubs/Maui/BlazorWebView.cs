// Stand-in for MAUI's BlazorWebView: instead of WebView2 it serves its host page and root components
// over ASP.NET Core Blazor Server (interactive, not prerendered) to a browser.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    public class RootComponent
    {
        public string Selector { get; set; }
        public Type ComponentType { get; set; }
    }

    public class BlazorWebView
    {
        public string HostPage { get; set; }
        public List<RootComponent> RootComponents { get; } = new();

        internal void Serve(WebApplication web)
        {
            var page = Path.Combine(AppContext.BaseDirectory, HostPage);
            HostPageComponent.View = this;
            HostPageComponent.Html = File.ReadAllText(page).Replace("_framework/blazor.webview.js", "_framework/blazor.web.js").Replace(" autostart=\"false\"", "");
            web.UseStaticFiles();
            web.UseAntiforgery();
            web.MapStaticAssets();
            web.MapRazorComponents<HostPageComponent>().AddInteractiveServerRenderMode();
            web.MapFallback(() => new RazorComponentResult<HostPageComponent>());
        }
    }

    // Renders the host page with each root component, interactive, in the element its selector names (#id).
    public class HostPageComponent : IComponent
    {
        internal static BlazorWebView View;
        internal static string Html;
        RenderHandle handle;

        public void Attach(RenderHandle renderHandle) => handle = renderHandle;

        public Task SetParametersAsync(ParameterView parameters)
        {
            handle.Render(builder =>
            {
                var html = Html;
                var seq = 0;
                foreach (var root in View.RootComponents)
                {
                    // Only a selector of the form #id whose element is written exactly as <div
                    // id="…"> in the host page is found, and everything up to the next </div> is
                    // replaced; MAUI's BlazorWebView accepts any CSS selector.
                    var open = html.IndexOf($"<div id=\"{root.Selector.TrimStart('#')}\">");
                    var close = html.IndexOf("</div>", open);
                    builder.AddMarkupContent(seq++, html[..open]);
                    builder.OpenElement(seq++, "div");
                    builder.AddAttribute(seq++, "id", root.Selector.TrimStart('#'));
                    builder.OpenComponent(seq++, root.ComponentType);
                    builder.AddComponentRenderMode(new InteractiveServerRenderMode(prerender: false));
                    builder.CloseComponent();
                    builder.CloseElement();
                    html = html[(close + 6)..];
                }
                builder.AddMarkupContent(seq, html);
            });
            return Task.CompletedTask;
        }
    }
}
