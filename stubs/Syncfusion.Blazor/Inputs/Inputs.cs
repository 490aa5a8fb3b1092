// Stand-in for Syncfusion Blazor Inputs: the numeric box, the uploader type, upload event arguments and the text box enums.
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "number");
            builder.AddAttribute(2, "class", "e-input");
            builder.AddAttribute(3, "min", Min?.ToString());
            builder.AddAttribute(4, "style", Width == null ? null : $"width:{Width}");
            builder.CloseElement();
        }
    }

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
