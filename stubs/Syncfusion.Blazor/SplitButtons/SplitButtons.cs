// Stand-in for Syncfusion Blazor SplitButtons: menu items (as components or plain objects), the events holder and the menu event arguments.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.SplitButtons
{
    public class DropDownMenuItems : ChildContentHost
    {
    }

    public class DropDownMenuItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfDropDownButton Owner { get; set; }

        [Parameter] public string Text { get; set; }
        [Parameter] public string Id { get; set; }

        protected override void OnInitialized() => Owner?.Add(this);

        public void Dispose() => Owner?.Remove(this);
    }

    public class DropDownButtonEvents : ComponentBase
    {
        [CascadingParameter] private SfDropDownButton Parent { get; set; }

        [Parameter] public EventCallback<MenuEventArgs> ItemSelected { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }

    public class MenuEventArgs
    {
        public DropDownMenuItem Item { get; set; }
    }

    /// <summary>
    /// Empty here; Syncfusion's version has members such as Cancel, so a handler cannot stop the
    /// menu from opening.
    /// </summary>
    public class BeforeOpenCloseMenuEventArgs
    {
    }

    public class OpenCloseMenuEventArgs
    {
    }
}
