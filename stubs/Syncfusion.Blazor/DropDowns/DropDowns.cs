// Stand-in for Syncfusion Blazor DropDowns: field settings, event holders, change event arguments and VisualMode.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    public enum VisualMode
    {
        Default,
        CheckBox
    }

    internal interface IFieldsOwner
    {
        void SetFields(FieldSettingsBase fields);
    }

    // Names the item properties that give an item's text, value and group; unset names mean the item itself.
    public class FieldSettingsBase : ComponentBase
    {
        [CascadingParameter] private IFieldsOwner Owner { get; set; }

        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }

        internal virtual string Group => null;

        protected override void OnInitialized() => Owner?.SetFields(this);

        internal static object Read(object item, string field)
        {
            if (field == null || item == null)
                return item;
            if (item is IDictionary<string, object> row)
                return row.TryGetValue(field, out var value) ? value : null;
            return item.GetType().GetProperty(field)?.GetValue(item);
        }

        internal static string TextOf(FieldSettingsBase fields, object item) => Convert.ToString(Read(item, fields?.Text ?? fields?.Value));

        internal static string KeyOf(FieldSettingsBase fields, object item) => Convert.ToString(Read(item, fields?.Value));

        internal static string GroupOf(FieldSettingsBase fields, object item) => fields?.Group == null ? null : Convert.ToString(Read(item, fields.Group));
    }

    /// <summary>
    /// Group stays null for this class, so a drop-down list shows no groups, while Syncfusion's
    /// DropDownListFieldSettings takes a GroupBy parameter.
    /// </summary>
    public class DropDownListFieldSettings : FieldSettingsBase
    {
    }

    public class MultiSelectFieldSettings : FieldSettingsBase
    {
        [Parameter] public string GroupBy { get; set; }

        internal override string Group => GroupBy;
    }

    public class DropDownListEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] private SfDropDownList<TValue, TItem> Parent { get; set; }

        [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }

    public class MultiSelectEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] private SfMultiSelect<TValue, TItem> Parent { get; set; }

        [Parameter] public EventCallback<MultiSelectChangeEventArgs<TValue>> ValueChange { get; set; }

        protected override void OnInitialized()
        {
            if (Parent != null)
                Parent.Events = this;
        }
    }

    /// <summary>
    /// Only Value and ItemData are filled here; Syncfusion's version also gives the previous item
    /// and whether the user made the change.
    /// </summary>
    public class ChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public TItem ItemData { get; set; }
    }

    public class MultiSelectChangeEventArgs<T>
    {
        public T Value { get; set; }
    }
}
