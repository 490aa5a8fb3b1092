// Stand-in for Syncfusion Blazor Navigations' accordion: each item's header toggles its content open and closed.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    public class SfAccordion : ChildContentHost
    {
    }

    public class AccordionItems : ChildContentHost
    {
    }

    public class AccordionItem : ComponentBase
    {
        private bool expanded;

        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-acrdn-item");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "e-acrdn-header");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => expanded = !expanded));
            builder.AddContent(5, HeaderTemplate);
            builder.CloseElement();
            // Items expand and collapse at once; Syncfusion's accordion animates expansion by
            // default.
            if (expanded)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "e-acrdn-panel");
                builder.AddContent(8, ContentTemplate);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
