// Stand-in for .NET MAUI Controls: the Application with its MainPage and windows, pages, and the window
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
