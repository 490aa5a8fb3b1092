/*
 * Holds the state of a Blazor component routed at /Settings and at /Settings/{id}. It covers flags
 * that show or hide dialogs and panels, references to Syncfusion tab, grid and query builder
 * components, and the job, row and entity currently chosen. The fields are private and start at
 * their defaults.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.QueryBuilder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using FenviLix.Models;
using System.Net.Http.Json;
using System.Web;
using System.Security.Cryptography;
using static FenviLix.Layout.MainLayout;
using FenviLix.Components;
using static FenviLix.Components.DynamicBackup;
using System.Text.Json;
namespace FenviLix.Page
{
    [Route("/Settings")]
    [Route("/Settings/{id}")]
    public partial class BackupManager : ComponentBase
    {
        private bool ShowDeleteConfirmation = false;
        /// <summary>
        /// JobToDelete and SelectedRow start as null, so code that reads them must handle the case
        /// where no job has been chosen yet.
        /// </summary>
        private BackupSettings JobToDelete;
        private int _qbVersion;
        private bool ShowValidationDialog;
        private SfTab TabRef;
        private int activeTabIndex = 0;
        private BackupSettings SelectedRow = null;
        private bool isInitialized = false;
        private SfQueryBuilder<Dictionary<string, object>> QueryBuilderRef;
        private string downloadingId;
        /// <summary>
        /// A string compared against these constants with == matches only this exact text,
        /// including case and spacing.
        /// </summary>
        private const string RunAuto = "Run Automatically";
        private const string RunManual = "Run Manually";
        private bool IsEditingExistingJob = false;
        private bool ShowSuccessDialog;
        private string selectedEntityId;
        /// <summary>
        /// Columns and _savedFilters start empty rather than null, so they can be enumerated or
        /// searched before anything fills them.
        /// </summary>
        private List<ColumnDef> Columns = new();
        private EndpointSet endpoints;
        private Dictionary<string, string> _savedFilters = new();
        private SfGrid<BackupSettings> JobsGrid;
        private SfGrid<BackupHistoryModel> BackupGridHistory;
        private bool isLicenseDialogVisible = false;
        private string selectedEntityIDropdown;
        private bool isDialogVisible = false;
        private string selectedLogContent;
        private Dictionary<string, string> parsedLog;
        private List<FileContent> files;
        private string logContent;
        private string statusMessage;

        bool ShowSchedulePanel = false;

        private bool isDownloading = false;

        private bool isDownloadingBackup = false;

        bool IsAutomatic = false;
        /// <summary>
        /// The banner shows the status text the handlers write to statusMessage.
        /// </summary>
        string StatusMessage { get => statusMessage; set => statusMessage = value; }
        private DynamicBackup dynamicBackup;

        /// <summary>
        /// hasInitialized is separate from isInitialized, and both start false.
        /// </summary>
        private bool hasInitialized = false;
        /// <summary>
        /// isChecked is nullable, so it can also hold null as a third state besides true and false.
        /// </summary>
        bool? isChecked = false;

    }
}
