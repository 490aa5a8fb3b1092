/*
 * Builds the MAUI application object and sets a new MainPage as its root page.
 */
using Microsoft.Maui.Controls;

namespace FenviLix
{
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
