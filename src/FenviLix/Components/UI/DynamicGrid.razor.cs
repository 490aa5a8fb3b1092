/*
 * Loads rows from an endpoint into a Syncfusion grid of ExpandoObject rows, with a progress bar
 * shown while loading and a modal dialog shown when a record cannot be opened. After the first
 * render the rows are fetched, then parsed numeric and date copies of some string fields are added
 * to each row. The grid binds the typed columns in ShadowColumns to those copies, so amounts and
 * dates sort and filter by value instead of as text. When a row is selected, the record permission
 * is checked first; the user is then sent to the detail route or shown the dialog. Once the first
 * data bind is done, blank strings in the bound fields become "N/A".
 */
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Net.Http.Headers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using System.Dynamic;
using System.Net.Http.Headers;
using FenviLix.Models;
using FenviLix.Services;
using System.Diagnostics.Contracts;


namespace FenviLix.Components.UI
{
    /// <summary>
    /// Inherits DynamicGrid, which supplies the row list (Data), the loading counters and flags,
    /// and the fetch and permission calls. This class adds only parameters, layout and row handling
    /// on top of them.
    /// </summary>
    public class DynamicGrid : global::DynamicGrid
    {
        //Data
        [Parameter] public List<string> Fields { get; set; }

        /// <summary>
        /// Passed with the selected key value to the record permission check in OnRowSelected.
        /// </summary>
        [Parameter] public string? TableName { get; set; }
        /// <summary>
        /// Must be non-empty for the grid to render at all. It also marks the key column and
        /// supplies the record id placed in the detail route.
        /// </summary>
        [Parameter] public string? PrimaryKey { get; set; }

        //Popup
        private bool IsLoading;
        /// <summary>
        /// Stays true only until DataBoundHandler has run once, so the "N/A" pass runs on the first
        /// data bind only.
        /// </summary>
        private bool InitialRender = true;

        //Data Fetching
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading runs after the first render, so the dialog and progress markup are already
            // on screen while the fetch runs. Without Fields or EndPoint nothing is fetched, and
            // the grid never appears.
            if (firstRender && Fields != null && Fields.Count > 0 && EndPoint != null)
            {
                    // Awaited before the shadow fields are added, because those steps read the
                    // rows this call leaves in Data.
                    await FetchDataAsync(Fields, EndPoint);
                    if (Data != null)
                    {
                        // Adds parsed copies such as Contract_AmountNum and OpenDateDt beside the
                        // raw values. The typed grid columns bind to these copies, so they must
                        // exist before the grid renders.
                        AddNumericShadowFields(Data);
                        AddDateShadowFields(Data);
                        // ToList builds a new list, so the grid receives a different DataSource
                        // reference on the next render.
                        Data = Data.ToList();
                    }
                    // State set inside OnAfterRenderAsync does not trigger a re-render by itself,
                    // so a render is requested explicitly to show the loaded rows.
                    await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Required for loading; when it is null, OnAfterRenderAsync skips the fetch.
        /// </summary>
        [Parameter] public string? EndPoint { get; set; }
        /// <summary>
        /// Drives the loading label, the moduleType route parameter and whether OnRowSelected looks
        /// up a contract type at all.
        /// </summary>
        [Parameter] public string? ModuleType { get; set; }

        //Headers
        [Parameter] public List<(string Field, string HeaderText, string? Width)>? Headers { get; set; }

        private string titleValue = "";

        //Layout
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Permission dialog
            builder.OpenComponent<SfDialog>(0);
            builder.AddComponentParameter(1, "Width", "400px");
            builder.AddComponentParameter(2, "IsModal", true);
            builder.AddComponentParameter(3, "ShowCloseIcon", true);
            builder.AddComponentParameter(4, "Header", "Permission Denied");
            // Visible and VisibleChanged together act as a two-way binding, so closing the dialog
            // with its close icon also resets ShowPermissionDialog. Without this, the next denial
            // would not reopen it.
            builder.AddComponentParameter(5, "Visible", ShowPermissionDialog);
            builder.AddComponentParameter(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowPermissionDialog = value));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                // The dialog body shows PermissionMessage, which OnRowSelected sets just before it
                // opens the dialog.
                dialog.OpenComponent<DialogTemplates>(8);
                dialog.AddAttribute(9, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(10, "p");
                    content.AddContent(11, PermissionMessage);
                    content.CloseElement();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(12);
                dialog.AddAttribute(13, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(14);
                    buttons.AddComponentParameter(15, "Content", "OK");
                    buttons.AddComponentParameter(16, "IsPrimary", true);
                    // The OK button only hides the dialog; the selection stays as it is and no
                    // navigation happens.
                    buttons.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, _ => ShowPermissionDialog = false));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // Loading progress
            if (TotalRecords > 0 && !IsGridVisible)
            {
                // This block shows only while records are counted but the grid is not yet visible.
                // Once IsGridVisible turns true, it gives way to the grid block below.
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "style", "margin:2px 0;");

                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "style", "font-size:13px; color:#555; text-align:center;");
                builder.OpenElement(24, "strong");
                builder.AddContent(25, $"Loading {GetModuleLabel()}...");
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "style", "margin-top:6px; font-size:14px; color:#333; text-align:center;");
                builder.AddContent(28, LoadedRecords);
                builder.AddContent(29, " / ");
                builder.AddContent(30, TotalRecords);
                builder.CloseElement();

                builder.CloseElement();

                // Integer division rounds the percentage down. For example, 37 loaded of 150 gives
                // 3700 / 150 = 24, so the bar fills to 24%.
                var percent = TotalRecords > 0 ? LoadedRecords * 100 / TotalRecords : 0;
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "style", "width:100%; height:8px; background-color:#e0e0e0; border-radius:4px; overflow:hidden;");
                builder.OpenElement(33, "div");
                // The inner div's width is the percentage, so the bar grows inside its grey track;
                // the CSS transition animates each step.
                builder.AddAttribute(34, "style", "height:100%; background-color:#0078d4; width:" + percent.ToString() + "%; transition: width 0.3s;");
                builder.CloseElement();
                builder.CloseElement();
            }

            // Grid
            if (IsGridVisible && Data != null && Data.Any() && Headers != null && !string.IsNullOrEmpty(PrimaryKey))
            {
                // The grid renders only when it is visible, has at least one row, has headers and
                // has a key field. If any of these is missing, the area stays empty.
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "responsive-grid-wrapper");

                builder.OpenComponent<SfGrid<ExpandoObject>>(42);
                // Data is the same row list the shadow-field and "N/A" steps change in place, so
                // the grid shows those changes.
                builder.AddComponentParameter(43, "DataSource", Data);
                builder.AddComponentParameter(44, "AllowPaging", true);
                builder.AddComponentParameter(45, "AllowSorting", true);
                builder.AddComponentParameter(46, "AllowExcelExport", true);
                builder.AddComponentParameter(47, "AllowScrolling", true);
                builder.AddComponentParameter(48, "AllowResizing", true);
                builder.AddComponentParameter(49, "AllowFiltering", true);
                builder.AddComponentParameter(50, "AutoFit", true);
                // A single toolbar item gives the grid-wide search box.
                builder.AddComponentParameter(51, "Toolbar", new List<string> { "Search" });
                builder.AddComponentParameter(52, "AllowTextWrap", true);
                builder.AddAttribute(53, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<GridEvents<ExpandoObject>>(54);
                    // RowSelected leads to the permission check and navigation; DataBound runs the
                    // one-time "N/A" pass.
                    grid.AddComponentParameter(55, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<ExpandoObject>>(this, OnRowSelected));
                    grid.AddComponentParameter(56, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                    grid.CloseComponent();

                    grid.OpenComponent<GridEditSettings>(57);
                    grid.AddComponentParameter(58, "AllowAdding", true);
                    grid.AddComponentParameter(59, "AllowEditing", true);
                    grid.AddComponentParameter(60, "AllowDeleting", true);
                    grid.CloseComponent();

                    grid.OpenComponent<GridFilterSettings>(61);
                    // Excel-style filtering is the default for every column; AddColumn switches
                    // the typed numeric and date columns to menu filters.
                    grid.AddComponentParameter(62, "Type", FilterType.Excel);
                    grid.CloseComponent();

                    grid.OpenComponent<GridColumns>(63);
                    grid.AddAttribute(64, "ChildContent", (RenderFragment)(columns =>
                    {
                        // Each header produces exactly one column, and the first matching branch
                        // wins. For example, if PrimaryKey were "Contract_Amount", that column
                        // would bind the raw text field rather than Contract_AmountNum. Headers
                        // found in ShadowColumns keep their header text but bind to the parsed
                        // field with its type and format. Headers with no special case are
                        // right-aligned.
                        foreach (var header in Headers)
                        {
                            if (header.Field == PrimaryKey)
                                AddColumn(columns, header.Field, header.HeaderText, isPrimaryKey: true, visible: true);
                            else if (header.Field == "StatusID")
                                AddColumn(columns, header.Field, header.HeaderText, header.Width,
                                    template: StatusTemplate("StatusID", GetRequestStatusClass, s => s?.Replace("Request ", "")));
                            else if (header.Field == "StatusName")
                                AddColumn(columns, header.Field, header.HeaderText, header.Width,
                                    template: StatusTemplate("StatusName", GetStatusClass, s => s));
                            else if (ShadowColumns.TryGetValue(header.Field, out var shadow))
                                AddColumn(columns, shadow.Field, header.HeaderText, header.Width, type: shadow.Type, format: shadow.Format);
                            else if (header.Field == "RecordType")
                                AddColumn(columns, header.Field, header.HeaderText, isPrimaryKey: false, visible: false);
                            else if (header.Field == "SolicitationTypeID")
                                AddColumn(columns, header.Field, header.HeaderText, isPrimaryKey: false, visible: true);
                            else
                                AddColumn(columns, header.Field, header.HeaderText, header.Width, textAlign: TextAlign.Right);
                        }
                    }));
                    grid.CloseComponent();
                }));
                // Stores the grid instance in Grid, which DataBoundHandler needs in order to read
                // the column list.
                builder.AddComponentReferenceCapture(65, value => Grid = (SfGrid<ExpandoObject>)value);
                builder.CloseComponent();

                builder.CloseElement();
            }
        }

        // Columns bound to the parsed shadow fields
        private static readonly Dictionary<string, (string Field, ColumnType Type, string Format)> ShadowColumns = new()
        {
            ["Contract_Amount"] = ("Contract_AmountNum", ColumnType.Number, "N2"),
            ["Contract_Start_Date"] = ("Contract_Start_Dt", ColumnType.Date, "MM-dd-yyyy"),
            ["Contract_End_Date"] = ("Contract_End_Dt", ColumnType.Date, "MM-dd-yyyy "),
            ["OpenDate"] = ("OpenDateDt", ColumnType.DateTime, "MM-dd-yyyy HH:mm:ss"),
            ["CloseDate"] = ("CloseDateDt", ColumnType.DateTime, "MM-dd-yyyy  HH:mm:ss"),
            ["RequestAmount"] = ("RequestAmountNum", ColumnType.Number, "N2"),
            ["SubmitDate"] = ("SubmitDateDt", ColumnType.Date, "MM-dd-yyyy"),
            ["AcceptDate"] = ("AcceptDateDt", ColumnType.Date, "MM-dd-yyyy"),
            ["SolicitationAmount"] = ("SolicitationAmountNum", ColumnType.Number, "N2"),
            ["TotalPOAmount"] = ("TotalPOAmountNum", ColumnType.Number, "N2"),
        };

        /// <summary>
        /// Each optional setting is sent to the GridColumn only when it is given, so anything left
        /// out keeps the grid's own default. Each call opens and closes a single component, so the
        /// fixed sequence numbers stay unique within it.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, string field, string headerText, string? width = null,
            bool? isPrimaryKey = null, bool? visible = null, ColumnType? type = null, string? format = null,
            TextAlign? textAlign = null, RenderFragment<object>? template = null)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "HeaderText", headerText);
            if (width != null)
                builder.AddComponentParameter(3, "Width", width);
            if (isPrimaryKey.HasValue)
                builder.AddComponentParameter(4, "IsPrimaryKey", isPrimaryKey.Value);
            if (visible.HasValue)
                builder.AddComponentParameter(5, "Visible", visible.Value);
            // A typed column always gets its Format together with a menu filter. Only callers that
            // pass a type also pass a format, and those are the ShadowColumns entries.
            if (type.HasValue)
            {
                builder.AddComponentParameter(6, "Type", type.Value);
                builder.AddComponentParameter(7, "Format", format);
                builder.AddComponentParameter(8, "FilterSettings", new FilterSettings { Type = FilterType.Menu });
            }
            if (textAlign.HasValue)
                builder.AddComponentParameter(9, "TextAlign", textAlign.Value);
            if (template != null)
                builder.AddAttribute(10, "Template", template);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a per-row cell template that wraps the status text in a div whose CSS class
        /// depends on the status value. For example, in the StatusID column "Request Accepted" gets
        /// the class status-accepted and is shown as "Accepted". A row without the key gets an
        /// empty status, so its class is status-unknown.
        /// </summary>
        private static RenderFragment<object> StatusTemplate(string key, Func<string?, string> getCssClass, Func<string?, string?> getText) =>
            context => builder =>
            {
                // The template context is the row ExpandoObject, which can be read as a
                // string-keyed dictionary.
                var row = context as IDictionary<string, object>;
                string? status = row.ContainsKey(key) ? row[key]?.ToString() : "";

                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", getCssClass(status));
                builder.OpenElement(2, "span");
                builder.AddContent(3, getText(status));
                builder.CloseElement();
                builder.CloseElement();
            };

        /// <summary>
        /// Matches whole strings exactly and with case, so "request accepted" or an extra space
        /// falls through to status-unknown.
        /// </summary>
        private static string GetRequestStatusClass(string? status) => status switch
        {
            "Request Accepted" => "status-accepted",
            "Request Cancelled" => "status-cancelled",
            "Request Rejected" => "status-rejected",
            "Request Pending" => "status-pending",
            _ => "status-unknown"
        };

        /// <summary>
        /// Maps plain status names to the same CSS classes used for request statuses; "Active"
        /// shares the accepted style.
        /// </summary>
        private static string GetStatusClass(string? status) => status switch
        {
            "Active" => "status-accepted",
            "Cancelled" => "status-cancelled",
            "Rejected" => "status-rejected",
            "Pending" => "status-pending",
            _ => "status-unknown"
        };

        /// <summary>
        /// Builds the text for the loading heading. Any casing of "purchaseorder" becomes "Purchase
        /// Order", while other values only get an upper-case first letter: "employee" becomes
        /// "Employee". An empty or null ModuleType gives "", so the heading reads "Loading ...".
        /// </summary>
        private string GetModuleLabel()
        {
            if (string.IsNullOrEmpty(ModuleType))
                return "";

            if (string.Equals(ModuleType, "purchaseorder", StringComparison.OrdinalIgnoreCase))
                return "Purchase Order";

            return char.ToUpper(ModuleType[0]) + ModuleType.Substring(1);
        }

        //OnRowSelected
        private async void OnRowSelected(RowSelectEventArgs<ExpandoObject> args)
        {
            // Runs on each row selection. It finds the key value, checks view permission for it,
            // then works out a contract type and a title and navigates to the detail route. Each
            // step that cannot find the key only writes a console message and stays on the page.
            // Grid rows are ExpandoObject instances, which support this dictionary cast.
            var row = args.Data as IDictionary<string, object>;


            if (row != null )
            {
                if (!string.IsNullOrEmpty(PrimaryKey))
                {
                    if (row.TryGetValue(PrimaryKey, out var pkValue) && pkValue != null)
                    {
                        // Escapes the key because it becomes a path segment; for example, "A/1"
                        // becomes "A%2F1".
                        var encoded = Uri.EscapeDataString(pkValue.ToString()!);

                        // Check record permission
                        var record = await this.GetRecordPermissionAsync(AppState.EmpID, this.TableName, pkValue.ToString()!, "/CSSAPI/v2/SP/8F916354-1A28-4EA1-B33B-42AB91E3BCAB/Exec");
                        // When viewing is not allowed, the message is set and the dialog is shown,
                        // and the method returns without navigating.
                        if (record?.CanView != true)
                        {
                            PermissionMessage = "You do not have permission to view, edit, or delete this record.";
                            ShowPermissionDialog = true;
                            // The handler is async, so a render is requested to show the dialog
                            // after the awaited permission call.
                            await InvokeAsync(StateHasChanged);
                            return;
                        }

                        // Build route with query parameters
                        var contractType = "0";
                        // This is an exact, case-sensitive match, unlike GetModuleLabel. Employee
                        // and purchase order rows always send contract type "0".
                        if (ModuleType == "employee" || ModuleType == "purchaseorder")
                        {
                           contractType = "0"; 
                        }
                        else {
                            // The fields are tried in order and the first one present with a
                            // non-null value wins. If none matches, the type stays "0".
                            string[] contractTypeFields = new[] { "ContractType", "contract_type_id", "Contract_Type_ID","RecordType","SolicitationTypeID"};
                            foreach (var key in contractTypeFields)
                            {
                                if (row.TryGetValue(key, out var typeVal) && typeVal != null)
                                {
                                    contractType = typeVal.ToString()!;
                                    break;
                                }
                            }
                        }

                        // The first title field present with a non-null value becomes the page
                        // title; otherwise the title is "Detail".
                        string[] titleFields = new[] {"Contract_Title","RequestTitle","VendName","SolicitationName" ,"VendorName", "FullName" };
                        string pageTitle = "Detail";
                        foreach (var key in titleFields)
                        {
                            if (row.TryGetValue(key, out var titleVal) && titleVal != null)
                            {
                                pageTitle = titleVal.ToString()!;
                                break;
                            }
                        }
                        // The title is escaped for the query string. The navigation that follows
                        // passes true to force a full page load of the detail route.
                        var encodedTitle = Uri.EscapeDataString(pageTitle);

                        // Navigate to details page
                        NavManager.NavigateTo($"/DetailsForm/{encoded}?moduleType={ModuleType}&contractType={contractType}&title={encodedTitle}", true);
                    }
                    else
                    {
                        // The selected row has no value for the key, so nothing happens beyond
                        // this log line.
                        Console.WriteLine($">>> Key '{PrimaryKey}' not found or value is null.");
                    }
                }
                else
                {
                    Console.WriteLine(">>> PrimaryKey is null or empty.");
                }
            }
            else
            {
                Console.WriteLine(">>> Data is not a dictionary");
            }
        }
        /// <summary>
        /// Bound to the dialog's Visible state. OnRowSelected sets it, and the OK button or close
        /// icon clears it.
        /// </summary>
        private bool ShowPermissionDialog = false;
        private string PermissionMessage = "";
        //DataBounds
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Matches any boxed built-in numeric value, so numbers are never replaced with "N/A".
        /// </summary>
        private static bool IsNumber(object v) =>
        v is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;

        /// <summary>
        /// Keeps date values out of the blank-text replacement.
        /// </summary>
        private static bool IsDate(object v) => v is DateTime or DateTimeOffset;

        /// <summary>
        /// After the first data bind, walks every row and every grid column field. A value that is
        /// a whitespace-only string is replaced with "N/A" in place; for example, VendName "  "
        /// becomes "N/A". Null values, numbers, dates and missing keys are left as they are.
        /// </summary>
        private async Task DataBoundHandler()
        {
            if (Grid == null || Headers == null)
                return;

            if (!InitialRender)
                return;

            // Cleared before the await below, so a DataBound event fired while the columns are
            // being read returns early instead of running the pass twice.
            InitialRender = false;

            // Get grid columns
            var columns = await Grid.GetColumnsAsync();

            // Apply replacement per row
            foreach (var item in Data)
            {
                // Each ExpandoObject row is changed through its dictionary view, and the change
                // lands in the same list the grid uses.
                if (item is IDictionary<string, object> row)
                {
                    foreach (var gridCol in columns)
                    {
                        // Column fields include the shadow names such as Contract_AmountNum. Those
                        // hold numbers or dates, so the type checks below skip them.
                        var key = gridCol.Field;

                        if (row.TryGetValue(key, out var val))
                        {
                            // only touch strings that are empty/whitespace; leave numbers/dates alone
                            if (val is not null && !IsNumber(val) && !IsDate(val))
                            {
                                // Only whitespace-only strings are replaced. Non-string values
                                // that are not numbers or dates keep their value.
                                if (val is string str && string.IsNullOrWhiteSpace(str))
                                    row[key] = "N/A"; // set back into the dictionary
                            }
                        }
                    }
                }
            }
        }

        //DateTime
        private static string FormatDateTimeUS(object? value)
        {
            if (value is null)
                return string.Empty;

            // Native DateTime: convert UTC to local
            if (value is DateTime dt)
            {
                if (dt.Kind == DateTimeKind.Utc)
                    dt = dt.ToLocalTime();

                // Format as "M/d/yyyy h:mm:ss tt"
                return dt.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
            }

            // DateTimeOffset: convert offset to local, then format
            if (value is DateTimeOffset dto)
            {
                return dto.ToLocalTime()
                          .ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
            }

            // String parsing (if API returned a string like "2025-08-07T01:34:09.843-04:00")
            var str = value.ToString();
            if (string.IsNullOrWhiteSpace(str))
                return string.Empty;

            // Try parsing as DateTimeOffset first
            if (DateTimeOffset.TryParse(str,
                                        CultureInfo.InvariantCulture,
                                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                                        out var parsedDto))
            {
                return parsedDto.ToLocalTime()
                                .ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
            }

            // Fallback: parse as DateTime
            if (DateTime.TryParse(str,
                                  CultureInfo.InvariantCulture,
                                  DateTimeStyles.None,
                                  out var parsedDt))
            {
                return parsedDt.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
            }

            // If all else fails, return blank
            return string.Empty;

        }

        // Services.
        [Inject] private AppState AppState { get; set; } = default!;
        /// <summary>
        /// Used by OnRowSelected to move to the detail route.
        /// </summary>
        [Inject] private NavigationManager NavManager { get; set; } = default!;

        /// <summary>
        /// Gives every row all four decimal fields, SolicitationAmountNum, Contract_AmountNum,
        /// RequestAmountNum and TotalPOAmountNum, so the numeric columns always find a value. Text
        /// is parsed with the invariant culture and NumberStyles.Any; for example, "1,234.50"
        /// becomes 1234.50m. A missing, null or unparsable source gives 0m.
        /// </summary>
        private void AddNumericShadowFields(List<ExpandoObject> rows)
        {
            foreach (System.Dynamic.ExpandoObject row in rows)
            {
                IDictionary<string, object> r = row;

                // SolicitationAmount
                if (r.TryGetValue("SolicitationAmount", out object v1))
                {
                    decimal parsed;
                    // v1 may be null, and v1?.ToString() then passes null, which TryParse rejects,
                    // so the field is set to 0m.
                    if (decimal.TryParse(v1?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out parsed))
                        r["SolicitationAmountNum"] = parsed;
                    else
                        r["SolicitationAmountNum"] = 0m;
                }
                else
                    r["SolicitationAmountNum"] = 0m;

                // Contract_Amount
                if (r.TryGetValue("Contract_Amount", out object v2))
                {
                    decimal parsed;
                    if (decimal.TryParse(v2?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out parsed))
                        r["Contract_AmountNum"] = parsed;
                    else
                        r["Contract_AmountNum"] = 0m;
                }
                else
                    r["Contract_AmountNum"] = 0m;

                // RequestAmount
                if (r.TryGetValue("RequestAmount", out object v3))
                {
                    decimal parsed;
                    if (decimal.TryParse(v3?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out parsed))
                        r["RequestAmountNum"] = parsed;
                    else
                        r["RequestAmountNum"] = 0m;
                }
                else
                    r["RequestAmountNum"] = 0m;

                // TotalPOAmount
                if (r.TryGetValue("TotalPOAmount", out object v4))
                {
                    decimal parsed;
                    if (decimal.TryParse(v4?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out parsed))
                        r["TotalPOAmountNum"] = parsed;
                    else
                        r["TotalPOAmountNum"] = 0m;
                }
                else
                    r["TotalPOAmountNum"] = 0m;
            }
        }
        /// <summary>
        /// Unlike the amounts, a parsed date field is added only when its source key exists in the
        /// row. All parses use the current culture because no format provider is given.
        /// </summary>
        private void AddDateShadowFields(List<ExpandoObject> rows)
        {
            foreach (System.Dynamic.ExpandoObject row in rows)
            {
                IDictionary<string, object> r = row;

                // SubmitDate
                if (r.TryGetValue("SubmitDate", out object v))
                {
                    DateTime parsed;
                    // SubmitDateDt keeps only the date part. When the text does not parse, no
                    // SubmitDateDt key is added for that row.
                    if (DateTime.TryParse(v?.ToString(), out parsed))
                        r["SubmitDateDt"] = parsed.Date; // store as pure date
                }

                if (r.TryGetValue("AcceptDate", out object vAccept))
                    r["AcceptDateDt"] = ParseDate(vAccept);

                if (r.TryGetValue("CancelDate", out object vCancel))
                    r["CancelDateDt"] = ParseDate(vCancel);

                if (r.TryGetValue("OpenDate", out object vOpen))
                    r["OpenDateDt"] = ParseDate(vOpen);

                if (r.TryGetValue("CloseDate", out object vClose))
                    r["CloseDateDt"] = ParseDate(vClose);

                if (r.TryGetValue("Contract_Start_Date", out object vContractStart))
                    r["Contract_Start_Dt"] = ParseDate(vContractStart);

                if (r.TryGetValue("Contract_End_Date", out object vContractEnd))
                    r["Contract_End_Dt"] = ParseDate(vContractEnd);
            }
        }

        // Helper function to safely parse dates
        private DateTime? ParseDate(object v)
        {
            // Turns a raw value into a DateTime: a DateTime is returned unchanged, text is parsed
            // with the current culture, and null, blank or unparsable input gives null, an empty
            // cell. For example, the text "n/a" gives null.
            if (v == null) return null;

            if (v is DateTime dt) return dt;

            if (DateTime.TryParse(v.ToString(), out var parsed))
                return parsed;

            return null;
        }




    }
}
