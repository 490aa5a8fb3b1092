// Stand-in for the Windows App SDK (WinUI 3) members the program calls: the XAML Application with its
// launch event, the app instance's activation arguments, and MAUI's WinUI application and window. Launch runs
// what the runtime's activation does: a link (scheme://…) on the command line is a protocol activation.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Microsoft.Windows.AppLifecycle;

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
            var arguments = string.Join(" ", args.Where((_, i) => !Option(i)));
            // As on Windows, a protocol activation brings its link through AppInstance and no launch arguments.
            var protocol = Uri.TryCreate(arguments, UriKind.Absolute, out var link) && !link.IsFile;
            AppInstance.Activation = new AppActivationArguments
            {
                Kind = protocol ? ExtendedActivationKind.Protocol : ExtendedActivationKind.Launch,
                Data = protocol ? new global::Windows.ApplicationModel.Activation.ProtocolActivatedEventArgs(link) : null
            };
            OnLaunched(new LaunchActivatedEventArgs(protocol ? "" : arguments));
        }

        internal static string[] HostArgs { get; private set; } = Array.Empty<string>();
    }
}

namespace Microsoft.Windows.AppLifecycle
{
    public enum ExtendedActivationKind { Launch = 0, Protocol = 4 }

    public class AppActivationArguments
    {
        public ExtendedActivationKind Kind { get; init; }
        public object Data { get; init; }
    }

    public class AppInstance
    {
        internal static AppActivationArguments Activation { get; set; } = new();
        public static AppInstance GetCurrent() => new();
        public AppActivationArguments GetActivatedEventArgs() => Activation;
    }
}

namespace Windows.ApplicationModel.Activation
{
    public class ProtocolActivatedEventArgs
    {
        public ProtocolActivatedEventArgs(Uri uri) => Uri = uri;
        public Uri Uri { get; }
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
