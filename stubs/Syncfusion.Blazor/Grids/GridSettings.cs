// Stand-in for Syncfusion Blazor Grids: the settings and event children of a grid (events, edit, filter and
// sort settings) and the row-selection event arguments.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Grids
{
    // What the grid's child components tell the grid.
    internal interface IGrid
    {
        void AddColumn(GridColumn column);
        void RemoveColumn(GridColumn column);
        void ColumnChanged();
        void SetEvents(object events);
        void SortBy(string field, SortDirection direction);
    }

    public class GridEvents<TValue> : ComponentBase
    {
        [CascadingParameter] internal IGrid Grid { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelected { get; set; }
        [Parameter] public EventCallback<object> DataBound { get; set; }

        protected override void OnInitialized() => Grid?.SetEvents(this);
    }

    public class RowSelectEventArgs<TValue>
    {
        public TValue Data { get; set; }
    }

    // Accepted; the grid offers no editing.
    public class GridEditSettings : ComponentBase
    {
        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }
    }

    // Accepted; every column gets the grid's one kind of filter box.
    public class GridFilterSettings : ComponentBase
    {
        [Parameter] public FilterType Type { get; set; }
    }

    public class GridSortSettings : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class GridSortColumns : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    // The grid's initial sort.
    public class GridSortColumn : ComponentBase
    {
        [CascadingParameter] internal IGrid Grid { get; set; }
        [Parameter] public string Field { get; set; }
        [Parameter] public SortDirection Direction { get; set; }

        protected override void OnInitialized() => Grid?.SortBy(Field, Direction);
    }
}
