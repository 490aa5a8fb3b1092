/*
 * Shows a given popup, such as the SSO sign-in, over the app's current main page.
 */
using CommunityToolkit.Maui.Views;
using FenviLix.Views;
using Microsoft.Maui.Controls;

namespace FenviLix.Services
{
    public class PopupService
    {
        public void ShowPopup(ModalPopup popup)
        {
            Application.Current.MainPage.ShowPopup(popup);
        }
    }
}
