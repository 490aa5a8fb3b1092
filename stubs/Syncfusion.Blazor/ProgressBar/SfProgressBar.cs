// Stand-in for the Syncfusion Blazor progress bar: the pages only declare fields of this type.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.ProgressBar
{
    public class SfProgressBar : ComponentBase
    {
    }
}
