// Stand-in for Syncfusion Blazor Popups: the parts placed inside a dialog (templates for header, content and
// footer, the footer buttons, the animation settings), each drawn in place within the dialog box.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Popups
{
    public class DialogTemplates : ComponentBase
    {
        [Parameter] public RenderFragment Header { get; set; }
        [Parameter] public RenderFragment Content { get; set; }
        [Parameter] public RenderFragment FooterTemplate { get; set; }

        internal const string Footer = "display:flex;justify-content:flex-end;gap:8px;";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var parts = new[]
            {
                ("e-dlg-header", "font-weight:bold;margin-bottom:8px;padding-right:24px;", Header),
                ("e-dlg-content", "margin-bottom:8px;", Content),
                ("e-footer-content", Footer, FooterTemplate),
            };
            foreach (var (cssClass, style, fragment) in parts.Where(p => p.Item3 != null))
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", cssClass);
                builder.AddAttribute(2, "style", style);
                builder.AddContent(3, fragment);
                builder.CloseElement();
            }
        }
    }

    public class DialogButtons : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-footer-content");
            builder.AddAttribute(2, "style", DialogTemplates.Footer);
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
        }
    }

    public class DialogButton : ComponentBase
    {
        [Parameter] public string Content { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", IsPrimary ? "e-btn e-primary" : "e-btn");
            builder.AddAttribute(3, "onclick", OnClick);
            builder.AddContent(4, Content);
            builder.CloseElement();
        }
    }

    // Accepted; the stand-in dialog opens and closes without animation.
    public class DialogAnimationSettings : ComponentBase
    {
        [Parameter] public DialogEffect Effect { get; set; }
    }

    /// <summary>
    /// Only Zoom is defined here; Syncfusion's DialogEffect also has values such as Fade and None.
    /// </summary>
    public enum DialogEffect
    {
        Zoom
    }
}
