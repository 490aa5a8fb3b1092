// Stand-in for Syncfusion Blazor Calendars: date, time and date-time pickers as browser date/time inputs that raise ValueChanged.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Calendars
{
    public abstract class PickerBase<TValue> : ComponentBase
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string Width { get; set; }

        // The input's type, the wire format of its value, and the title shown for a value.
        protected abstract string InputType { get; }
        protected abstract string WireFormat { get; }
        protected virtual string Title => null;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Renders the browser's own date or time input in place of Syncfusion's text box with
            // its popup calendar or time list.
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", InputType);
            builder.AddAttribute(2, "class", "e-input");
            builder.AddAttribute(3, "placeholder", Placeholder);
            builder.AddAttribute(4, "title", Title);
            builder.AddAttribute(5, "style", Width == null ? null : $"width:{Width}");
            builder.AddAttribute(6, "value", (Value as IFormattable)?.ToString(WireFormat, CultureInfo.InvariantCulture));
            builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            builder.CloseElement();
        }

        private async Task OnChange(ChangeEventArgs e)
        {
            var text = e.Value?.ToString();
            Value = string.IsNullOrEmpty(text) ? default : (TValue)Parse(text);
            await ValueChanged.InvokeAsync(Value);
        }

        private object Parse(string text)
        {
            var type = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
            return type == typeof(TimeSpan)
                ? TimeSpan.Parse(text, CultureInfo.InvariantCulture)
                : DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    public class SfDatePicker<TValue> : PickerBase<TValue>
    {
        protected override string InputType => "date";
        protected override string WireFormat => "yyyy-MM-dd";
    }

    public class SfTimePicker<TValue> : PickerBase<TValue>
    {
        protected override string InputType => "time";
        protected override string WireFormat => @"hh\:mm";
    }

    public class SfDateTimePicker<TValue> : PickerBase<TValue>
    {
        /// <summary>
        /// Format sets only the tooltip here; in Syncfusion's SfDateTimePicker it sets how the
        /// value is shown in the input itself.
        /// </summary>
        [Parameter] public string Format { get; set; }

        protected override string InputType => "datetime-local";
        protected override string WireFormat => "yyyy-MM-ddTHH:mm";
        protected override string Title => (Value as IFormattable)?.ToString(Format, CultureInfo.CurrentCulture);
    }
}
