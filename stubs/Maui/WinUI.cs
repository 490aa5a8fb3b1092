// Stand-in for the Windows App SDK (WinUI 3) members the program calls: the XAML Application with its
// launch event, and MAUI's WinUI application and window. Launch runs what the runtime's activation does.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Microsoft.UI.Xaml
{
    public class LaunchActivatedEventArgs
    {
        public LaunchActivatedEventArgs(string arguments) => Arguments = arguments;
        public string Arguments { get; }
    }

    public class Application
    {
        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }

        // The runtime raises OnLaunched with the command line's arguments; options (--urls …) go to the web host.
        public void Launch(string[] args)
        {
            bool Option(int i) => args[i].StartsWith("--") || i > 0 && args[i - 1].StartsWith("--") && !args[i - 1].Contains('=');
            HostArgs = args.Where((_, i) => Option(i)).ToArray();
            OnLaunched(new LaunchActivatedEventArgs(string.Join(" ", args.Where((_, i) => !Option(i)))));
        }

        internal static string[] HostArgs { get; private set; } = Array.Empty<string>();
    }
}

namespace Microsoft.Maui
{
    public class MauiWinUIWindow
    {
        public IntPtr WindowHandle { get; } = new IntPtr(1);
    }

    public abstract class MauiWinUIApplication : Microsoft.UI.Xaml.Application
    {
        public IServiceProvider Services { get; protected set; }
        public Controls.Application Application { get; protected set; }
        WebApplication web;

        protected abstract MauiApp CreateMauiApp();

        // WinUI generates it from App.xaml, which holds no resources.
        protected void InitializeComponent() { }

        protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
        {
            var mauiApp = CreateMauiApp();
            web = mauiApp.Web;
            Services = web.Services;
            Application = (Controls.Application)Services.GetService(typeof(IApplication));
            Application.Windows.Add(new Window(Application.MainPage));
            if (Application.MainPage is ContentPage { Content: AspNetCore.Components.WebView.Maui.BlazorWebView view })
                view.Serve(web);
            web.Start();
        }

        // The host stays up until the server stops (Ctrl+C).
        public void WaitForShutdown() => web.WaitForShutdown();
    }
}
