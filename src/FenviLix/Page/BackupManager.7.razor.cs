using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Windows.AppNotifications;
using Syncfusion.Blazor.DropDowns;

using System.Text.Json;
using System.Threading.Tasks.Dataflow;
using FenviLix.Services.Backup;

namespace FenviLix.Page
{
    [Route("/Settings")]
    [Route("/Settings/{id}")]
    public partial class BackupManager : ComponentBase
    {
    }
}
