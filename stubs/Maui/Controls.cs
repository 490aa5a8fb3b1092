// Stand-in for .NET MAUI Controls: the Application with its MainPage and windows, pages (and their alerts), and the window
// handler whose PlatformView is the WinUI window.
namespace Microsoft.Maui.Controls
{
    public class Application : IApplication
    {
        public Application() => Current = this;
        public static Application Current { get; private set; }
        public Page MainPage { get; set; }
        public List<Window> Windows { get; } = new();
    }

    public class Page
    {
        // A native alert has no window here: the alert goes to the program's log.
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Console.WriteLine($"[{title}] {message}");
            return Task.CompletedTask;
        }
    }

    public class ContentPage : Page
    {
        public object Content { get; set; }
    }

    public class Window
    {
        public Window(Page page) => Page = page;
        public Page Page { get; }
        public WindowHandler Handler { get; } = new();
    }

    public class WindowHandler
    {
        public object PlatformView { get; } = new MauiWinUIWindow();
    }

    public class Button
    {
    }
}
