// Stand-in for Syncfusion Blazor Navigations: the tab item list, the tab events holder and the Selected event's arguments.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    public class TabItems : ChildContentHost
    {
    }

    public class TabEvents : ComponentBase
    {
        [CascadingParameter] private SfTab Parent { get; set; }

        [Parameter] public EventCallback<SelectEventArgs> Selected { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }

    public class SelectEventArgs
    {
        public int SelectedIndex { get; set; }
    }
}
