/*
 * Builds a dashboard of record-count cards and backup history. The first render shows the header,
 * a loading spinner and a tab whose content is a placeholder while isLoading is true. After that
 * render, the captured DynamicDashboard fetches six counts one after another, appending a summary
 * card and a chart item for each, and then clears isLoading so the cards render. A local backup
 * log is then parsed line by line into history entries, in-progress items and per-day success
 * counts, all stored on DashboardData. Card titles set here must match the titles the render code
 * checks to pick an icon.
 */
using Microsoft.AspNetCore.Components;
using FenviLix.Models;
using FenviLix.Components;

using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.IO;

namespace FenviLix.Page
{
    [Route("/dashboardCopy")]
    public partial class Dashboard : ComponentBase
    {
        /// <summary>
        /// Single breadcrumb pointing back at this page.
        /// </summary>
        List<Syncfusion.Blazor.Navigations.BreadcrumbItem> ListBreadcrumbItem = new List<Syncfusion.Blazor.Navigations.BreadcrumbItem>
        {
            new Syncfusion.Blazor.Navigations.BreadcrumbItem { Text = "Dashboard", Url = "/dashboardCopy" }
        };

        /// <summary>
        /// Shared by rendering and loading: OnAfterRenderAsync fills its lists and BuildRenderTree
        /// reads SummaryCards from it.
        /// </summary>
        private ManagementDashboardModel DashboardData { get; set; } = new ManagementDashboardModel();

        private List<string> requestFields;
        /// <summary>
        /// While true, the tab shows a text placeholder instead of cards; it turns false only after
        /// all six counts are in.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Set by the reference capture during rendering, so it is null until the first render
        /// finishes; OnAfterRenderAsync checks for that before fetching.
        /// </summary>
        private DynamicDashboard dynamicDashboard;

        private Syncfusion.Blazor.Spinner.SfSpinner SpinnerObj;
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<FenviLix.Components.UI.SectionHeader>(0);
            __builder.AddComponentParameter(1, "Title", "Dashboard");
            __builder.AddComponentParameter(2, "Breadcrumbs", ListBreadcrumbItem);
            __builder.CloseComponent();

            __builder.AddMarkupContent(3, "\r\n");
            __builder.OpenComponent<FenviLix.Components.UI.AppContainer>(4);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 => {
                __builder2.OpenComponent<FenviLix.Components.DynamicDashboard>(6);
                // The capture fires when the component instance is created, which is why the
                // reference is usable in OnAfterRenderAsync but not earlier.
                __builder2.AddComponentReferenceCapture(7, (__value) => {
                    dynamicDashboard = (FenviLix.Components.DynamicDashboard)__value;
                }
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(8, "\r\n\r\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(9);
                __builder2.AddComponentParameter(10, "Visible", true);
                __builder2.AddComponentParameter(11, "Label", "Loading...");
                __builder2.AddComponentParameter(12, "CssClass", "e-spin-overlay");
                __builder2.AddComponentReferenceCapture(13, (__value) => {
                    SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                }
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(14, "\r\n\r\n\r\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Navigations.SfTab>(15);
                __builder2.AddComponentParameter(16, "ShowCloseButton", false);
                __builder2.AddComponentParameter(17, "CssClass", "e-fill");
                __builder2.AddComponentParameter(18, "HeightAdjustMode", "None");
                __builder2.AddAttribute(19, "ChildContent", (RenderFragment)(__builder3 => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Navigations.TabItems>(20);
                    __builder3.AddAttribute(21, "ChildContent", (RenderFragment)(__builder4 => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(22);
                        __builder4.AddAttribute(23, "HeaderTemplate", (RenderFragment)((__builder5) => {
                            __builder5.AddContent(24, " File Upload ");
                        }
                        ));
                        __builder4.AddAttribute(25, "ContentTemplate", (RenderFragment)((__builder5) => {
                            // Each render picks the placeholder or the cards; StateHasChanged
                            // after loading switches to the cards.
                            if (isLoading)
                            {
                                __builder5.AddMarkupContent(26, "<p class=\"loading-text\">Loading summary cards...</p>");
                            }
                            else
                            {
                                __builder5.OpenElement(27, "div");
                                __builder5.AddAttribute(28, "class", "dashboard");
                                // Cards appear in the order they were added, one grid cell each.
                                // Every iteration reuses sequence numbers 29 to 46, because
                                // sequence numbers are tied to the code position and not to the
                                // loop pass.
                                foreach (var card in DashboardData.SummaryCards)
                                {
                                    __builder5.OpenElement(29, "div");
                                    __builder5.AddAttribute(30, "class", "dashboard-grid2");
                                    __builder5.OpenElement(31, "div");
                                    __builder5.AddAttribute(32, "class", "dashboard-card2");
                                    // Icons are chosen by exact, case-sensitive title match; a
                                    // title outside these six gets a card with no image.
                                    if (card.Title == "Contracts")
                                    {
                                        __builder5.AddMarkupContent(33, "<img src=\"Icon/Contract.png\" alt=\"Contracts\" class=\"card-icon2\">");
                                    }
                                    else if (card.Title == "Requests")
                                    {
                                        __builder5.AddMarkupContent(34, "<img src=\"Icon/Req.png\" alt=\"Requests\" class=\"card-icon2\">");
                                    }
                                    else if (card.Title == "Solicitation")
                                    {
                                        __builder5.AddMarkupContent(35, "<img src=\"Icon/Esourcing2.png\" alt=\"E-Sourcing\" class=\"card-icon2\">");
                                    }
                                    else if (card.Title == "POs")
                                    {
                                        __builder5.AddMarkupContent(36, "<img src=\"Icon/PO2.png\" alt=\"PO\'s\" class=\"card-icon2\">");
                                    }
                                    else if (card.Title == "Vendors")
                                    {
                                        __builder5.AddMarkupContent(37, "<img src=\"Icon/Vend.png\" alt=\"Vendors\" class=\"card-icon2\">");
                                    }
                                    else if (card.Title == "Employees")
                                    {
                                        __builder5.AddMarkupContent(38, "<img src=\"Icon/Employee2.png\" alt=\"Employees\" class=\"card-icon2\">");
                                    }
                                    __builder5.OpenElement(39, "div");
                                    __builder5.AddAttribute(40, "class", "dashboard-title2");
                                    __builder5.AddContent(41, card.Title);
                                    __builder5.CloseElement();
                                    __builder5.AddMarkupContent(42, "\r\n                                        ");
                                    __builder5.OpenElement(43, "div");
                                    __builder5.AddAttribute(44, "class", "dashboard-total2");
                                    __builder5.AddContent(45, "Total Records: ");
                                    // "N0" adds group separators and no decimals, using the
                                    // current culture; in en-US, a count of 12345 shows as
                                    // "12,345".
                                    __builder5.AddContent(46, card.Count.ToString("N0"));
                                    __builder5.CloseElement();
                                    __builder5.CloseElement();
                                    __builder5.CloseElement();
                                }
                                __builder5.CloseElement();
                            }
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// All loading happens after the first render, because the DynamicDashboard and spinner
        /// references only exist once that render has run.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Shows the spinner, waits 5 seconds and hides it; every fetch below waits for
                // this to finish.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                    await Task.Delay(5000);
                    await SpinnerObj.HideAsync();
                }
            }

            // Each FetchSummaryAsync call is awaited in turn with the single field "COUNT". The
            // card and chart lists therefore fill in this fixed order: Contracts, Requests,
            // Solicitation, POs, Vendors, Employees.
            if (firstRender && dynamicDashboard != null)
            {
                // The field list and endpoint are the only inputs; the endpoint decides which
                // record set is counted.
                var contractFields = new List<string> { "COUNT" };
                var contractCount = await dynamicDashboard.FetchSummaryAsync(contractFields, "/CSSAPI/v2/vw_Contracts_All/Get");
                // The same count goes to both the summary card and the chart item, so both stay in
                // step.
                DashboardData.SummaryCards.Add(new SummaryCardModel { Title = "Contracts", Count = contractCount, IconCss = "fas fa-file-signature" });
                DashboardData.ChartData.Add(new ChartItem { Category = "Contracts", Count = contractCount });

                var requestFields = new List<string> { "COUNT" };
                var requestCount = await dynamicDashboard.FetchSummaryAsync(requestFields, "/CSSAPI/v2/vw_ContractExternalRequest/Get");
                DashboardData.SummaryCards.Add(new SummaryCardModel { Title = "Requests", Count = requestCount, IconCss = "fas fa-file-alt" });
                DashboardData.ChartData.Add(new ChartItem { Category = "Requests", Count = requestCount });


                var SolicitationFields = new List<string> { "COUNT" };
                var SolicitationCount = await dynamicDashboard.FetchSummaryAsync(SolicitationFields, "/CSSAPI/v2/vw_Solicitations_All/Get");
                // This card is the only one added without an IconCss value.
                DashboardData.SummaryCards.Add(new SummaryCardModel { Title = "Solicitation", Count = SolicitationCount });
                DashboardData.ChartData.Add(new ChartItem { Category = "Solicitation", Count = SolicitationCount });

                var POFields = new List<string> { "COUNT" };
                var POCount = await dynamicDashboard.FetchSummaryAsync(POFields, "/CSSAPI/v2/vw_PO_view_sum/Get");
                DashboardData.SummaryCards.Add(new SummaryCardModel { Title = "POs", Count = POCount, IconCss = "fas fa-file-invoice" });
                DashboardData.ChartData.Add(new ChartItem { Category = "POs", Count = POCount });

                var VendorFields = new List<string> { "COUNT" };
                var VendorCount = await dynamicDashboard.FetchSummaryAsync(VendorFields, "/CSSAPI/v2/vw_VendorCustomers/Get");
                DashboardData.SummaryCards.Add(new SummaryCardModel { Title = "Vendors", Count = VendorCount, IconCss = "fas fa-users" });
                DashboardData.ChartData.Add(new ChartItem { Category = "Vendors", Count = VendorCount });

                var EmployeeFields = new List<string> { "COUNT" };
                var EmployeeCount = await dynamicDashboard.FetchSummaryAsync(EmployeeFields, "/CSSAPI/v2/Employees/Get");
                DashboardData.SummaryCards.Add(new SummaryCardModel { Title = "Employees", Count = EmployeeCount, IconCss = "fas fa-users" });
                DashboardData.ChartData.Add(new ChartItem { Category = "Employees", Count = EmployeeCount });

                // Clearing the flag and re-rendering makes the content template switch from the
                // placeholder to the cards.
                isLoading = false;
                StateHasChanged();

            }

            // Same condition as the block above, so this runs right after the counts have been
            // loaded on the first render.
            if (firstRender && dynamicDashboard != null)
            {
                isLoading = false;
                StateHasChanged();

                var logPath = @"C:\\Users\\exampleuser\\Documents\\QuartzLogs\\backup_log.txt";
                // When the log file is absent, the backup lists on DashboardData keep whatever
                // values they already had.
                if (File.Exists(logPath))
                {
                    var lines = await File.ReadAllLinesAsync(logPath);
                    var backupItems = new List<BackupHistoryItem>();
                    var recentItems = new List<BackupItem>();
                    var backupCountsByDate = new Dictionary<string, int>();

                    // Each line is checked against three markers in order, and only the first
                    // match applies; lines matching none are skipped.
                    foreach (var line in lines)
                    {
                        if (line.Contains("Starting backup for table"))
                        {
                            // Each matched line must start with a 19-character timestamp that
                            // DateTime.Parse accepts; otherwise a FormatException ends the whole
                            // load.
                            var time = DateTime.Parse(line.Substring(0, 19));
                            // The table name is the text after "table:", trimmed; a matched line
                            // without that marker throws on the [1] index.
                            var tableName = line.Split("table:")[1].Trim();
                            recentItems.Add(new BackupItem
                            {
                                Type = "Automatic",
                                Name = tableName,
                                CreatedDate = time,
                                Status = "In Progress"
                            });
                        }
                        else if (line.Contains("downloaded file for record"))
                        {
                            var time = DateTime.Parse(line.Substring(0, 19));
                            var tableName = "Unknown";
                            // The table comes from the first folder name found in the line, in the
                            // order Contracts, Employees, Requests; other paths fall back to
                            // "Unknown". For example, a path containing \Employees\ gives the
                            // table "Employees".
                            if (line.Contains("\\Contracts\\")) tableName = "Contracts";
                            else if (line.Contains("\\Employees\\")) tableName = "Employees";
                            else if (line.Contains("\\Requests\\")) tableName = "Requests";

                            // The file name is the trimmed text after "saved at:", so the line
                            // must contain that marker, or the indexing throws.
                            backupItems.Add(new BackupHistoryItem
                            {
                                FileName = line.Split("saved at:")[1].Trim(),
                                Table = tableName,
                                Date = time,
                                Status = "Success"
                            });

                            // Successful downloads are counted per calendar day of the log
                            // timestamp. For example, two downloads logged on the same day give
                            // that day's key a count of 2.
                            var dateKey = time.ToString("yyyy-MM-dd");
                            if (!backupCountsByDate.ContainsKey(dateKey))
                            {
                                backupCountsByDate[dateKey] = 0;
                            }
                            backupCountsByDate[dateKey]++;
                        }
                        else if (line.Contains("BadRequest"))
                        {
                            // Lines containing BadRequest become error entries with no file or
                            // table, dated by their timestamp.
                            var time = DateTime.Parse(line.Substring(0, 19));
                            backupItems.Add(new BackupHistoryItem
                            {
                                FileName = "N/A",
                                Table = "Unknown",
                                Date = time,
                                Status = "Error"
                            });
                        }
                    }

                    // The lists built from the log replace the earlier ones on DashboardData
                    // rather than being added to them.
                    DashboardData.BackupItems = backupItems;
                    DashboardData.RecentItems = recentItems;
                    // Each day key becomes one chart point whose category is the yyyy-MM-dd string
                    // and whose count is that day's successes.
                    DashboardData.BackupChartData = backupCountsByDate.Select(kvp => new BackupChartData
                    {
                        Category = kvp.Key,
                        Count = kvp.Value
                    }).ToList();
                }

            }
        }

        /// <summary>
        /// Returns the names of the public properties of T, in the order reflection reports them.
        /// </summary>
        List<string> GetPropertyNames<T>()
        {
            return typeof(T).GetProperties().Select(p => p.Name).ToList();
        }
    }
}
