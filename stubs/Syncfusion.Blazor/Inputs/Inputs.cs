// Stand-in for Syncfusion Blazor Inputs: the numeric box (a number input that raises ValueChanged), the uploader type,
// upload event arguments and the text box enums.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Inputs
{
    public enum FloatLabelType
    {
        Never,
        Auto
    }

    public enum InputType
    {
        Text,
        Password
    }

    public class SfNumericTextBox<TValue> : ComponentBase
    {
        [Parameter] public TValue Min { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "number");
            builder.AddAttribute(2, "class", "e-input");
            builder.AddAttribute(3, "min", Min?.ToString());
            builder.AddAttribute(4, "style", Width == null ? null : $"width:{Width}");
            builder.AddAttribute(5, "value", Convert.ToString(Value, CultureInfo.InvariantCulture));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            builder.CloseElement();
        }

        private async Task OnChange(ChangeEventArgs e)
        {
            var text = e.Value?.ToString();
            var type = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
            // A typed value below Min is passed on as typed; Syncfusion's numeric box, in its
            // default strict mode, clamps it to Min.
            Value = string.IsNullOrEmpty(text) ? default : (TValue)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            await ValueChanged.InvokeAsync(Value);
        }
    }

    /// <summary>
    /// Renders nothing here, unlike Syncfusion's uploader, which draws a file browse area.
    /// </summary>
    public class SfUploader : ComponentBase
    {
    }

    public class UploadChangeEventArgs
    {
        public List<UploadFile> Files { get; set; } = new();
    }

    public class UploadFile
    {
        public UploadFileInfo FileInfo { get; set; }
        public IBrowserFile File { get; set; }
    }

    public class UploadFileInfo
    {
        public string Name { get; set; }
    }
}
