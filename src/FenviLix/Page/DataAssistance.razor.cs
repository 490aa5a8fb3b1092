/*
 * Renders a grid of navigation tiles, one per record area. Each tile is enabled by the signed-in
 * employee's add rights for a table, and for purchase orders and solicitations also by module
 * flags in the app manifest. The first render shows only the header, the DynamicMenu child and an
 * empty row, because the permission dictionary starts empty. After that render, the captured
 * DynamicMenu reference is used to query rights for each table in turn and the flags are read. A
 * second render then draws the tiles. Clicking a tile navigates only when it is enabled; disabled
 * tiles get greyed classes and an explanatory tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using FenviLix.Services;

namespace FenviLix.Page
{
    /// <summary>
    /// Reached at /data-assistance, the same URL the breadcrumb item links to.
    /// </summary>
    [Route("/data-assistance")]
    public class DataAssistance : ComponentBase
    {
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private IAppService AppService { get; set; }
        [Inject] private AppState AppState { get; set; }

        /// <summary>
        /// Number of tables for which the employee has add rights. It drives the row layout and
        /// counts permission alone, not module licensing.
        /// </summary>
        private int visibleModules;
        /// <summary>
        /// True only when the manifest's POModule value reads "Yes" in any letter case. It stays
        /// false if the manifest is missing.
        /// </summary>
        private bool IsPOmoduleEnabled;
        /// <summary>
        /// Follows the same rule as the purchase order flag, using the manifest's
        /// SolicitationModule value.
        /// </summary>
        private bool IsSolicitation;

        /// <summary>
        /// Set by the component reference capture during rendering, so it is null until the first
        /// render completes. LoadMenuPermissionsAsync sends every request through it.
        /// </summary>
        private Components.DynamicMenu dynamicMenu;
        /// <summary>
        /// Keyed by table name. A tile is drawn only when its key is present, and the value says
        /// whether the tile is clickable. It is empty until permissions load, so no tiles appear on
        /// the first render.
        /// </summary>
        private Dictionary<string, bool> menuPermissions = new();
        /// <summary>
        /// Passed unchanged to DynamicMenu for every permission request.
        /// </summary>
        private string permissionsEndpoint = "/CSSAPI/v2/SP/CB4995B4-CAD5-4B4F-8D71-93EAF96CE1BB/Exec";

        /// <summary>
        /// Single breadcrumb handed to the SectionHeader.
        /// </summary>
        private List<Syncfusion.Blazor.Navigations.BreadcrumbItem> ListBreadcrumbItem = new()
        {
            new() { Text = "File Upload", Url = "/data-assistance" },
        };

        private const string RouteContracts = "/Contracts";
        private const string RouteRequests = "/Request";
        private const string RouteVendors = "/vendorcustomer";
        private const string RouteEmployees = "/employee";
        private const string RoutePO = "/PurchaseOrder";
        private const string RouteSol = "/Solicitation";

        /// <summary>
        /// Every tile repeats one pattern: an outer column div, then a card div whose class, click
        /// handler and extra attributes depend on an enabled flag, then an icon wrapper with the
        /// image, then a label. The integer in each builder call is a fixed sequence number that
        /// Blazor uses to match elements between renders. Each must stay unique and unchanged for
        /// its position in the code.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<FenviLix.Components.UI.SectionHeader>(0);
            __builder.AddComponentParameter(1, "Title", "File Upload");
            __builder.AddComponentParameter(2, "Breadcrumbs", ListBreadcrumbItem);
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n");

            __builder.OpenComponent<FenviLix.Components.UI.AppContainer>(4);
            // AppContainer receives the DynamicMenu and the whole tile row as its child content.
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<FenviLix.Components.DynamicMenu>(6);
                __builder2.AddComponentReferenceCapture(7, (__value) => {
                    dynamicMenu = (FenviLix.Components.DynamicMenu)__value;
                });
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(8, "\r\n\r\n    ");

                __builder2.OpenElement(9, "div");
                // With add rights on two tables, visibleModules is 2, so the row aligns tiles to
                // the start and adds the small-dashboard class. With three or more tables it
                // centres them.
                __builder2.AddAttribute(10, "class", "row " + (visibleModules <= 2 ? "justify-content-start align-items-start small-dashboard" : "justify-content-center"));

                // All six keys are present once LoadMenuPermissionsAsync has run, because it
                // writes an entry for every table even when a request fails.
                if (menuPermissions.ContainsKey("tblContracts"))
                {
                    bool enabledContracts = menuPermissions["tblContracts"];
                    // Only a disabled tile gets the tooltip, aria-disabled and role attributes; an
                    // enabled tile gets none of them.
                    var styleContracts = enabledContracts ? null : new Dictionary<string, object>
                    {
                        { "title", "You don't have permission to access Contracts" },
                        { "aria-disabled", "true" },
                        { "role", "button" }
                    };

                    __builder2.OpenElement(11, "div");
                    __builder2.AddAttribute(12, "class", "col-6 col-md-4 mb-4 h-100");

                    __builder2.OpenElement(13, "div");
                    __builder2.AddAttribute(14, "class", "dashboard-card " + (enabledContracts ? "" : "disabled-card"));
                    // The lambda captures this render's local flag. A disabled tile still has the
                    // handler attached, but its click does nothing.
                    __builder2.AddAttribute(15, "onclick", EventCallback.Factory.Create(this, () => NavigateIf(enabledContracts, RouteContracts)));
                    __builder2.AddMultipleAttributes(16, styleContracts);

                    __builder2.OpenElement(17, "div");
                    __builder2.AddAttribute(18, "class", "data-icon");
                    __builder2.OpenElement(19, "img");
                    __builder2.AddAttribute(20, "src", "Icon/Contracts.png");
                    __builder2.AddAttribute(21, "class", "module-icon " + (enabledContracts ? "" : "icon-disabled"));
                    __builder2.AddAttribute(22, "height", "100");
                    __builder2.AddAttribute(23, "width", "100");
                    // A null value makes Blazor omit the attribute, so enabled icons carry no
                    // title.
                    __builder2.AddAttribute(24, "title", enabledContracts ? null : "You don't have permission to access Contracts");
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(25, "\r\n                    ");
                    __builder2.AddMarkupContent(26, "<div class=\"data-label\">Contracts</div>");

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                if (menuPermissions.ContainsKey("tblSolicitations"))
                {
                    // Requires both the employee's add right and the solicitation module flag.
                    bool enabledSolicitations = menuPermissions["tblSolicitations"] && IsSolicitation;
                    // A missing permission is reported before a missing licence; for example,
                    // rights true with the module off gives the not-licensed text. The empty
                    // string is never shown, because an enabled tile uses neither the style
                    // dictionary nor the image title.
                    string titleSolicitations = !menuPermissions["tblSolicitations"]
                        ? "You don't have permission to access Solicitations"
                        : !IsSolicitation
                        ? "Solicitations are currently not licensed"
                        : "";

                    var styleSolicitations = enabledSolicitations ? null : new Dictionary<string, object>
                    {
                        { "title", titleSolicitations },
                        { "aria-disabled", "true" },
                        { "role", "button" }
                    };

                    __builder2.OpenElement(27, "div");
                    __builder2.AddAttribute(28, "class", "col-6 col-md-4 mb-4 h-100");

                    __builder2.OpenElement(29, "div");
                    __builder2.AddAttribute(30, "class", "dashboard-card " + (enabledSolicitations ? "" : "disabled-card"));
                    __builder2.AddAttribute(31, "onclick", EventCallback.Factory.Create(this, () => NavigateIf(enabledSolicitations, RouteSol)));
                    __builder2.AddMultipleAttributes(32, styleSolicitations);

                    __builder2.OpenElement(33, "div");
                    __builder2.AddAttribute(34, "class", "data-icon");
                    __builder2.OpenElement(35, "img");
                    __builder2.AddAttribute(36, "src", "Icon/ESourcing.png");
                    __builder2.AddAttribute(37, "class", "module-icon " + (enabledSolicitations ? "" : "icon-disabled"));
                    __builder2.AddAttribute(38, "height", "100");
                    __builder2.AddAttribute(39, "width", "100");
                    __builder2.AddAttribute(40, "title", enabledSolicitations ? null : titleSolicitations);
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(41, "\r\n                    ");
                    __builder2.AddMarkupContent(42, "<div class=\"data-label\">Solicitations</div>");

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                if (menuPermissions.ContainsKey("tblPurchaseOrders"))
                {
                    // Uses the same two-condition rule as solicitations, with the purchase order
                    // module flag.
                    bool enabledPO = menuPermissions["tblPurchaseOrders"] && IsPOmoduleEnabled;
                    string titlePO = !menuPermissions["tblPurchaseOrders"]
                        ? "You don't have permission to access Purchase Orders"
                        : !IsPOmoduleEnabled
                        ? "Purchase Orders are currently not licensed"
                        : "";

                    var stylePO = enabledPO ? null : new Dictionary<string, object>
                    {
                        { "title", titlePO },
                        { "aria-disabled", "true" },
                        { "role", "button" }
                    };

                    __builder2.OpenElement(43, "div");
                    __builder2.AddAttribute(44, "class", "col-6 col-md-4 mb-4 h-100");

                    __builder2.OpenElement(45, "div");
                    __builder2.AddAttribute(46, "class", "dashboard-card " + (enabledPO ? "" : "disabled-card"));
                    __builder2.AddAttribute(47, "onclick", EventCallback.Factory.Create(this, () => NavigateIf(enabledPO, RoutePO)));
                    __builder2.AddMultipleAttributes(48, stylePO);

                    __builder2.OpenElement(49, "div");
                    __builder2.AddAttribute(50, "class", "data-icon");
                    __builder2.OpenElement(51, "img");
                    __builder2.AddAttribute(52, "src", "Icon/PO.png");
                    __builder2.AddAttribute(53, "class", "module-icon " + (enabledPO ? "" : "icon-disabled"));
                    __builder2.AddAttribute(54, "height", "100");
                    __builder2.AddAttribute(55, "width", "100");
                    __builder2.AddAttribute(56, "title", enabledPO ? null : titlePO);
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(57, "\r\n                    ");
                    __builder2.AddMarkupContent(58, "<div class=\"data-label\">POs</div>");

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                // Requests, companies and employees depend on add rights alone, with no module
                // flag.
                if (menuPermissions.ContainsKey("tblContractExternalRequest"))
                {
                    bool enabledRequests = menuPermissions["tblContractExternalRequest"];
                    var styleRequests = enabledRequests ? null : new Dictionary<string, object>
                    {
                        { "title", "You don't have permission to access Requests" },
                        { "aria-disabled", "true" },
                        { "role", "button" }
                    };

                    __builder2.OpenElement(59, "div");
                    __builder2.AddAttribute(60, "class", "col-6 col-md-4 mb-4 h-100");

                    __builder2.OpenElement(61, "div");
                    __builder2.AddAttribute(62, "class", "dashboard-card " + (enabledRequests ? "" : "disabled-card"));
                    __builder2.AddAttribute(63, "onclick", EventCallback.Factory.Create(this, () => NavigateIf(enabledRequests, RouteRequests)));
                    __builder2.AddMultipleAttributes(64, styleRequests);

                    __builder2.OpenElement(65, "div");
                    __builder2.AddAttribute(66, "class", "data-icon");
                    __builder2.OpenElement(67, "img");
                    __builder2.AddAttribute(68, "src", "Icon/Request.png");
                    __builder2.AddAttribute(69, "class", "module-icon " + (enabledRequests ? "" : "icon-disabled"));
                    __builder2.AddAttribute(70, "height", "100");
                    __builder2.AddAttribute(71, "width", "100");
                    __builder2.AddAttribute(72, "title", enabledRequests ? null : "You don't have permission to access Requests");
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(73, "\r\n                    ");
                    __builder2.AddMarkupContent(74, "<div class=\"data-label\">Requests</div>");

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                if (menuPermissions.ContainsKey("tblCustomers"))
                {
                    bool enabledCompanies = menuPermissions["tblCustomers"];
                    var styleCompanies = enabledCompanies ? null : new Dictionary<string, object>
                    {
                        { "title", "You don't have permission to access Companies" },
                        { "aria-disabled", "true" },
                        { "role", "button" }
                    };

                    __builder2.OpenElement(75, "div");
                    __builder2.AddAttribute(76, "class", "col-6 col-md-4 mb-4 h-100");

                    __builder2.OpenElement(77, "div");
                    __builder2.AddAttribute(78, "class", "dashboard-card " + (enabledCompanies ? "" : "disabled-card"));
                    __builder2.AddAttribute(79, "onclick", EventCallback.Factory.Create(this, () => NavigateIf(enabledCompanies, RouteVendors)));
                    __builder2.AddMultipleAttributes(80, styleCompanies);

                    __builder2.OpenElement(81, "div");
                    __builder2.AddAttribute(82, "class", "data-icon");
                    __builder2.OpenElement(83, "img");
                    __builder2.AddAttribute(84, "src", "Icon/Vendors.png");
                    __builder2.AddAttribute(85, "class", "module-icon " + (enabledCompanies ? "" : "icon-disabled"));
                    __builder2.AddAttribute(86, "height", "100");
                    __builder2.AddAttribute(87, "width", "100");
                    __builder2.AddAttribute(88, "title", enabledCompanies ? null : "You don't have permission to access Companies");
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(89, "\r\n                    ");
                    __builder2.AddMarkupContent(90, "<div class=\"data-label\">Companies</div>");

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                if (menuPermissions.ContainsKey("tblEmployees"))
                {
                    bool enabledEmployees = menuPermissions["tblEmployees"];
                    var styleEmployees = enabledEmployees ? null : new Dictionary<string, object>
                    {
                        { "title", "You don't have permission to access Employees" },
                        { "aria-disabled", "true" },
                        { "role", "button" }
                    };

                    __builder2.OpenElement(91, "div");
                    __builder2.AddAttribute(92, "class", "col-6 col-md-4 mb-4 h-100");

                    __builder2.OpenElement(93, "div");
                    __builder2.AddAttribute(94, "class", "dashboard-card " + (enabledEmployees ? "" : "disabled-card"));
                    __builder2.AddAttribute(95, "onclick", EventCallback.Factory.Create(this, () => NavigateIf(enabledEmployees, RouteEmployees)));
                    __builder2.AddMultipleAttributes(96, styleEmployees);

                    __builder2.OpenElement(97, "div");
                    __builder2.AddAttribute(98, "class", "data-icon");
                    __builder2.OpenElement(99, "img");
                    __builder2.AddAttribute(100, "src", "Icon/Employee.png");
                    __builder2.AddAttribute(101, "class", "module-icon " + (enabledEmployees ? "" : "icon-disabled"));
                    __builder2.AddAttribute(102, "height", "100");
                    __builder2.AddAttribute(103, "width", "100");
                    __builder2.AddAttribute(104, "title", enabledEmployees ? null : "You don't have permission to access Employees");
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(105, "\r\n                    ");
                    __builder2.AddMarkupContent(106, "<div class=\"data-label\">Employees</div>");

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                __builder2.CloseElement(); // row

            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Keeps disabled tiles inert even though they still receive a click handler.
        /// </summary>
        private void NavigateIf(bool condition, string path)
        {
            if (condition)
                Navigation.NavigateTo(path);
        }

        /// <summary>
        /// Loading happens here rather than during initialization, because the DynamicMenu
        /// reference used for the requests only exists after the first render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs only on the first render. If the reference was not captured by then, nothing
            // loads on later renders either, since firstRender is false from then on.
            if (firstRender && dynamicMenu != null)
            {
                if (AppState?.Manifest != null)
                {
                    // ToString accepts a flag of any type. A null value, or any text other than
                    // "Yes", gives false; for example "yes" gives true and "Y" gives false.
                    IsPOmoduleEnabled = AppState.Manifest.POModule?.ToString().Equals("Yes", StringComparison.OrdinalIgnoreCase) ?? false;
                    IsSolicitation = AppState.Manifest.SolicitationModule?.ToString().Equals("Yes", StringComparison.OrdinalIgnoreCase) ?? false;
                }

                // Without an employee ID, no requests are made and the dictionary is reset to
                // empty, so the row stays blank.
                if (!string.IsNullOrWhiteSpace(AppState?.EmpID))
                {
                    menuPermissions = await LoadMenuPermissionsAsync(AppState.EmpID);
                    // Counts the tables whose value is true; rights on contracts and employees
                    // only would give 2.
                    visibleModules = menuPermissions.Count(kv => kv.Value);
                }
                else
                {
                    menuPermissions = new Dictionary<string, bool>();
                    visibleModules = 0;
                }

                // Needed because changes made in OnAfterRenderAsync do not trigger a render on
                // their own. This second render draws the tiles.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Queries the tables one at a time, awaiting each request before sending the next. It
        /// returns a dictionary with exactly one entry per table. It needs dynamicMenu to be set,
        /// so it only works after the first render has captured it.
        /// </summary>
        public async Task<Dictionary<string, bool>> LoadMenuPermissionsAsync(string empId)
        {
            var permisos = new Dictionary<string, bool>();
            // This order does not affect tile order, which follows the fixed sequence in
            // BuildRenderTree.
            var tablas = new List<string>
            {
                "tblContracts",
                "tblPurchaseOrders",
                "tblEmployees",
                "tblCustomers",
                "tblContractExternalRequest",
                "tblSolicitations"
            };

            foreach (var tableName in tablas)
            {
                var apiRequest = new Models.ApiRequestBody
                {
                    Parameters = new List<Models.ApiParameter>
                    {
                        new() { Name = "EmpID", Value = empId },
                        new() { Name = "TableName", Value = tableName }
                    },
                    ReturnResult = true
                };

                // Each request carries the employee ID and the current table name as its two
                // parameters.
                var response = await dynamicMenu.FetchPermissionsValuesAsync(permissionsEndpoint, apiRequest);
                // The CanAdd value is turned into text and parsed as a boolean. "True" or "false"
                // in any letter case parses, but a value such as 1 does not.
                if (response != null && response.TryGetValue("CanAdd", out var val) &&
                    bool.TryParse(val?.ToString(), out bool canAdd))
                {
                    permisos[tableName] = canAdd;
                }
                else
                {
                    // A null response, a missing CanAdd key and an unparseable value all count as
                    // no permission. The key is still added, so the tile appears disabled rather
                    // than hidden.
                    permisos[tableName] = false;
                }
            }
            return permisos;
        }

    }
}
