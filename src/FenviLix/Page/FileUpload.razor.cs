/*
 * Two button handlers send the user to the spreadsheet tool or the file importer through the
 * injected NavigationManager, and a one-entry breadcrumb labels this page.
 */
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace FenviLix.Page
{
    public partial class FileUpload : ComponentBase
    {
        private void NavigateToCSV()
        {
            NavigationManager.NavigateTo("/CSVForm2");

        }
        private void NavigateToImport()
        {
            NavigationManager.NavigateTo("/JobFileImporter");

        }
        /// <summary>
        /// Set by Blazor injection before any click handler can run.
        /// </summary>
        [Inject] private NavigationManager NavigationManager { get; set; }

        private List<BreadcrumbItem> ListBreadcrumbItem = new List<BreadcrumbItem>
        {
           new BreadcrumbItem
           {
               Text = "Mass Import",
               Url = "/FileUpload"
           }
        };
    }
}
