// Stand-in for Syncfusion Blazor QueryBuilder: columns, the Created event holder, the rule tree types and ColumnType.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.QueryBuilder
{
    public enum ColumnType
    {
        String,
        Number,
        Boolean,
        Date
    }

    public class QueryBuilderRule
    {
        public string Condition { get; set; }
        public List<RuleModel> Rules { get; set; }
    }

    public class RuleModel
    {
        public string Condition { get; set; }
        public string Field { get; set; }
        public string Label { get; set; }
        public string Type { get; set; }
        public string Operator { get; set; }
        public object Value { get; set; }
        public List<RuleModel> Rules { get; set; }
    }

    internal interface IColumnsOwner
    {
        void AddColumn(QueryBuilderColumn column);
        void RemoveColumn(QueryBuilderColumn column);
        void Refresh();
    }

    public class QueryBuilderColumns : ChildContentHost
    {
    }

    public class QueryBuilderColumn : ComponentBase, IDisposable
    {
        private string shown;

        [CascadingParameter] private IColumnsOwner Owner { get; set; }

        [Parameter] public string Field { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public string[] Values { get; set; }

        protected override void OnInitialized() => Owner?.AddColumn(this);

        // The builder re-renders when a column it lists has changed.
        protected override void OnParametersSet()
        {
            var now = $"{Field}|{Label}|{Type}|{string.Join("|", Values ?? Array.Empty<string>())}";
            if (shown != null && shown != now)
                Owner?.Refresh();
            shown = now;
        }

        public void Dispose() => Owner?.RemoveColumn(this);
    }

    /// <summary>
    /// Only Created is offered here; Syncfusion's QueryBuilderEvents also carries other callbacks,
    /// such as RuleChanged.
    /// </summary>
    public class QueryBuilderEvents<TValue> : ComponentBase
    {
        [CascadingParameter] private SfQueryBuilder<TValue> Parent { get; set; }

        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }
}
