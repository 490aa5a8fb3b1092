/*
 * Builds the MAUI app by registering the Blazor WebView and the app's services, then returns the
 * built app. Every service but DynamicFileImporter is a singleton, so each resolve during a run
 * returns the same instance. DynamicFileImporter is transient, so each resolve creates a new one.
 */
using FenviLix.Platforms.Windows;
using FenviLix.Platforms.Windows.Picker;
using FenviLix.Service;
using FenviLix.Services;
using FenviLix.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder.UseMauiApp<App>();
            builder.Services.AddMauiBlazorWebView();

            // One session per user of the desktop app: the state and the services that read it are singletons.
            builder.Services.AddSingleton<HttpClient>();
            builder.Services.AddSingleton<AppState>();
            builder.Services.AddSingleton<IAuthService, AuthService>();
            builder.Services.AddSingleton<AppService>();
            // The factory returns the AppService singleton for IAppService, so code that asks for
            // either type gets the one instance and sees the same state.
            builder.Services.AddSingleton<IAppService>(sp => sp.GetRequiredService<AppService>());
            builder.Services.AddSingleton<PopupService>();
            builder.Services.AddSingleton<IFilePickerService, FilePickerService>();
            builder.Services.AddSingleton<IFileSaver, WindowsFileSaver>();
            builder.Services.AddSingleton<FilePickerLauncherService>();
            builder.Services.AddSingleton<LogReaderService>();
            builder.Services.AddSingleton<ModuleContext>();
            builder.Services.AddTransient<Components.DynamicFileImporter>();

            return builder.Build();
        }
    }
}
