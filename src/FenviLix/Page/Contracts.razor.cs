/*
 * Shows the contract list page: a section header with breadcrumbs, and below it a generic grid
 * bound to the contracts view endpoint. On initialization, reflection over ContractsModel builds
 * the grid's field list and its column headers. A timer then drives a progress value from 0 to
 * 100. The grid is rendered only once both lists are non-empty, so its columns come entirely from
 * the model's properties and attributes.
 */
using FenviLix.Components.UI;
using FenviLix.Models;
using FenviLix.Models.Attributes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.ProgressBar;

using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;

namespace FenviLix.Page
{
    [Route("/Contracts")]
    public partial class Contracts : ComponentBase
    {
        /// <summary>
        /// Breadcrumb trail handed to the section header; the entries are shown in list order.
        /// </summary>
        List<Syncfusion.Blazor.Navigations.BreadcrumbItem> ListBreadcrumbItem = new List<Syncfusion.Blazor.Navigations.BreadcrumbItem>
        {
             new Syncfusion.Blazor.Navigations.BreadcrumbItem { Text = "File Upload", Url = "/data-assistance"},
            new Syncfusion.Blazor.Navigations.BreadcrumbItem { Text = "Contracts", Url = "/contracts" },
        };

        /// <summary>
        /// Loading state for a progress bar; the timer in OnInitializedAsync advances progressValue
        /// and clears isLoading once it reaches 100.
        /// </summary>
        private bool isLoading = true;
        private double progressValue = 0;
        /// <summary>
        /// One tuple per visible grid column: the property name, the caption shown and a width
        /// string, built from the model's attributes.
        /// </summary>
        private List<(string Name, string DisplayName, string Width)> headers = new();
        private SfProgressBar progressBar;

        private List<string> requestFields;

       
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<FenviLix.Components.UI.SectionHeader>(0);
            __builder.AddComponentParameter(1, "Title", "Contracts");
            __builder.AddComponentParameter(2, "Breadcrumbs", ListBreadcrumbItem);
            __builder.CloseComponent();

            // requestFields is assigned before the first await in OnInitializedAsync, so it is set
            // by the first render; a model with no public properties would leave both lists empty
            // and the grid would never appear.
            if (requestFields.Count > 0 && headers.Count > 0)
            {
                __builder.OpenComponent<FenviLix.Components.UI.AppContainer>(3);
                __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                    __builder2.OpenComponent<FenviLix.Components.UI.DynamicGrid>(5);
                    __builder2.AddComponentParameter(6, "Fields", requestFields);
                    __builder2.AddComponentParameter(7, "Headers", headers);
                    __builder2.AddComponentParameter(8, "ModuleType", "contracts");
                    __builder2.AddComponentParameter(9, "TableName", "tblContracts");
                    __builder2.AddComponentParameter(10, "PrimaryKey", "Contract_ID");
                    __builder2.AddComponentParameter(11, "EndPoint", "/CSSAPI/v2/vw_Contracts_All/Get");
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Every public property name of ContractsModel, hidden ones included, so the grid can
            // request all fields even when a column is not shown.
            requestFields = typeof(FenviLix.Models.ContractsModel)
                              .GetProperties()
                              .Select(p => p.Name)
                              .ToList();

            // Columns skip properties marked HiddenInGrid; the caption falls back to the property
            // name and the width to "150". For example, a property Contract_ID with no attributes
            // becomes ("Contract_ID", "Contract_ID", "150").
            headers = typeof(FenviLix.Models.ContractsModel)
            .GetProperties()
            .Where(p => !Attribute.IsDefined(p, typeof(HiddenInGridAttribute)))

             .Select(p => ( 
                Name: p.Name,
                DisplayName: p.GetCustomAttributes(typeof(DisplayNameAttribute), false)
                     .Cast<DisplayNameAttribute>()
                     .FirstOrDefault()?.DisplayName ?? p.Name,
                Width: p.GetCustomAttributes(typeof(FenviLix.Models.Attributes.ColumnWidthAttribute), false)
                     .Cast<FenviLix.Models.Attributes.ColumnWidthAttribute>()
                     .FirstOrDefault()?.Width ?? "150" // Default width
            ))
            .ToList();
            // Ticks every 100 ms and adds 5 each time, so 20 ticks (about 2 seconds) bring the
            // value to 100, then the timer stops and loading ends. Elapsed runs off the render
            // thread, so each UI refresh goes through InvokeAsync.
            var timer = new System.Timers.Timer(100);
            timer.Elapsed += (s, e) =>
            {
                if (progressValue < 100)
                {
                    progressValue += 5;
                    InvokeAsync(StateHasChanged);
                }
                else
                {
                    timer.Stop();
                    isLoading = false;
                    InvokeAsync(StateHasChanged);
                }
            };
            timer.Start();
            // Keeps initialization pending for about as long as the 20 timer ticks take; Blazor
            // renders again when this task completes.
            await Task.Delay(2000); // Simulating delay of 2 seconds
        }
    }
}
