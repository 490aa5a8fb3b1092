// Stand-in for .NET MAUI hosting: the builder collects the program's services, and the app they build is
// an ASP.NET Core web host (Kestrel on 127.0.0.1) that serves the BlazorWebView's components to a browser.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui
{
    public interface IApplication { }
}

namespace Microsoft.Maui.Hosting
{
    public class MauiAppBuilder
    {
        readonly WebApplicationBuilder web = WebApplication.CreateBuilder(new WebApplicationOptions { Args = Microsoft.UI.Xaml.Application.HostArgs, ContentRootPath = AppContext.BaseDirectory });

        public IServiceCollection Services => web.Services;

        public MauiAppBuilder UseMauiApp<TApp>() where TApp : class, IApplication
        {
            Services.AddSingleton<IApplication, TApp>();
            return this;
        }

        public MauiApp Build()
        {
            if (string.IsNullOrEmpty(web.Configuration["urls"]))
                web.WebHost.UseUrls("http://127.0.0.1:5000");
            web.WebHost.UseStaticWebAssets();
            return new MauiApp(web.Build());
        }
    }

    public class MauiApp
    {
        internal MauiApp(WebApplication web) => Web = web;
        internal WebApplication Web { get; }
        public IServiceProvider Services => Web.Services;

        public static MauiAppBuilder CreateBuilder() => new MauiAppBuilder();
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class BlazorWebViewServiceCollectionExtensions
    {
        public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services)
        {
            // Registers server-side interactive Razor components, unlike MAUI, whose
            // AddMauiBlazorWebView registers the services a BlazorWebView needs to render
            // components in-process inside the native window.
            services.AddRazorComponents().AddInteractiveServerComponents();
            return services;
        }
    }
}
