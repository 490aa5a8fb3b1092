/*
 * WinUI entry point that hosts the MAUI app built by MauiProgram and checks for a custom-scheme
 * link: the protocol activation's link, else the launch arguments. OnLaunched lets the base class
 * start MAUI first. It then passes a link that starts with the scheme prefix to a parser, which
 * reads the id query value and only writes it to the console.
 */
using Microsoft.Maui.Controls;
using Microsoft.Windows.AppLifecycle;
using System;
using System.Web;
using Windows.ApplicationModel.Activation;

namespace FenviLix.WinUI;

public partial class App : MauiWinUIApplication
{
    public App()
    {
      this.InitializeComponent();
    }

    protected override MauiApp CreateMauiApp()
    {
        return MauiProgram.CreateMauiApp();
    }

    protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
    {
        base.OnLaunched(args);

        // Check if the app was launched with a protocol activation: its link comes in the activation
        // arguments, and the launch arguments are then empty
        var activation = AppInstance.GetCurrent().GetActivatedEventArgs();
        var link = activation.Kind == ExtendedActivationKind.Protocol ? ((ProtocolActivatedEventArgs)activation.Data).Uri.AbsoluteUri : args.Arguments;
        if (link.StartsWith("myapp://"))
        {
            // Handle the URI and extract any parameters
            HandleProtocolActivation(link);
        }
    }

    // Method to handle protocol activation and parse parameters from the URI
    private void HandleProtocolActivation(string uri)
    {
        try
        {
            var decodedUri = new Uri(uri);

            // Parse query parameters using HttpUtility
            var queryParameters = HttpUtility.ParseQueryString(decodedUri.Query);
            var idParam = queryParameters["id"]; // Extract parameter

            if (!string.IsNullOrEmpty(idParam))
            {
                // Log the extracted parameter
                Console.WriteLine("App opened with ID: " + idParam);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error parsing URI: " + ex.Message);
        }
    }
}
