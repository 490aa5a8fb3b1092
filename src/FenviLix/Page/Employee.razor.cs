/*
 * Builds the employee grid's column setup from EmployeeModel by reflection and runs a timed
 * progress fill while the page loads. Both lists are assigned before the first await, so the
 * markup's Count checks see populated lists on the first render. A timer then raises progressValue
 * and clears isLoading when full.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Navigations;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Timers;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel;
using Syncfusion.Blazor.ProgressBar;
using System.Net.Http;
using System.Net.Http.Headers;
using FenviLix.Models;
using FenviLix.Models.Attributes;
using Syncfusion.Blazor.Grids;

namespace FenviLix.Page
{
    public partial class Employee : ComponentBase
    {
        List<BreadcrumbItem> ListBreadcrumbItem = new List<BreadcrumbItem>
        {
           new BreadcrumbItem
           {
               Text = "File Upload",
               Url = "/data-assistance"
           },
            new BreadcrumbItem
            {
               Text = "Employee",
               Url = "/employee"
            }
        };

        private bool isLoading = true;

        /// <summary>
        /// Every property name, hidden ones included, requested from the endpoint.
        /// </summary>
        private List<string> requestFields;

        private List<(string Field, string HeaderText, string Width)> headers = new();

        private double progressValue = 0;
        private SfProgressBar? progressBar;
        protected override async Task OnInitializedAsync()
        {
            requestFields = typeof(EmployeeModel)
                       .GetProperties()
                       .Select(p => p.Name)
                       .ToList();
            // Skips HiddenInGrid properties; a property without DisplayName or ColumnWidth gets
            // its own name as header and width "150".
            headers = typeof(EmployeeModel)
                     .GetProperties()
                     .Where(p => !Attribute.IsDefined(p, typeof(HiddenInGridAttribute)))
                     .Select(p => (
                         Field: p.Name,
                         HeaderText: p.GetCustomAttributes(typeof(DisplayNameAttribute), false)
                                       .Cast<DisplayNameAttribute>()
                                       .FirstOrDefault()?.DisplayName ?? p.Name,
                         Width: p.GetCustomAttributes(typeof(ColumnWidthAttribute), false)
                                 .Cast<ColumnWidthAttribute>()
                                 .FirstOrDefault()?.Width ?? "150"
                     ))
                     .ToList();
            // Twenty 100 ms ticks of 5 take progressValue from 0 to 100; the 21st tick, about 2.1
            // s in, stops the timer and clears isLoading.
            var timer = new System.Timers.Timer(100);
            timer.Elapsed += (s, e) =>
            {
                if (progressValue < 100)
                {
                    progressValue += 5;
                    // Elapsed fires on a thread-pool thread, so the re-render is marshalled
                    // through InvokeAsync.
                    InvokeAsync(StateHasChanged);

                }
                else
                {
                    timer.Stop(); // Stop when complete
                    isLoading = false;
                    InvokeAsync(StateHasChanged);

                }
            };
            timer.Start();

            // Holds initialization open for about the length of the fill.
            await Task.Delay(2000);
        }
    }
}
