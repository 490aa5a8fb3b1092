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

            return builder.Build();
        }
    }
}
