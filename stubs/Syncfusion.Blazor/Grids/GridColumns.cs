// Stand-in for Syncfusion Blazor Grids: the column set of a grid and its columns. A column registers with the
// GridColumns around it; a GridColumn placed elsewhere (e.g. inside GridSortColumns) adds no column.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Grids
{
    public class GridColumns : ComponentBase
    {
        [CascadingParameter] internal IGrid Grid { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GridColumns>>(0);
            builder.AddComponentParameter(1, "Value", this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }
    }

    public class GridColumn : ComponentBase, IDisposable
    {
        [CascadingParameter] private GridColumns Columns { get; set; }
        [Parameter] public string Field { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public bool IsPrimaryKey { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public ColumnType? Type { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        [Parameter] public FilterSettings FilterSettings { get; set; }
        // The context is the row object.
        [Parameter] public RenderFragment<object> Template { get; set; }

        private object shape;

        protected override void OnInitialized() => Columns?.Grid?.AddColumn(this);

        // The grid draws its columns itself, so it re-renders when a column's settings change.
        protected override void OnParametersSet()
        {
            var now = (Field, HeaderText, Width, Visible, Format, TextAlign);
            if (shape != null && !shape.Equals(now))
                Columns?.Grid?.ColumnChanged();
            shape = now;
        }

        public void Dispose() => Columns?.Grid?.RemoveColumn(this);
    }

    public class FilterSettings
    {
        public FilterType Type { get; set; }
    }

    public enum ColumnType
    {
        Number,
        Date,
        DateTime
    }

    public enum TextAlign
    {
        Left,
        Right,
        Justify
    }

    public enum FilterType
    {
        Menu,
        CheckBox,
        Excel
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
