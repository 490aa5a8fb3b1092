using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

using System.Text.Json;
using System.Threading.Tasks.Dataflow;

namespace FenviLix.Page
{
    public partial class BackupManager : ComponentBase
    {
    }
}
