/*
 * A demo page that shows a click count and raises it by one each time the button is pressed, then
 * renders the new value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FenviLix.Page
{
    [Route("/counter")]
    public partial class Counter : ComponentBase
    {
        private int currentCount = 0;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<h1>Counter</h1>\n\n");
            __builder.OpenElement(1, "p");
            __builder.AddAttribute(2, "role", "status");
            __builder.AddContent(3, "Current count: ");
            __builder.AddContent(4, currentCount);
            __builder.CloseElement();
            __builder.AddMarkupContent(5, "\n\n");
            __builder.OpenElement(6, "button");
            __builder.AddAttribute(7, "class", "btn btn-primary");
            // The callback is bound to this component, so Blazor re-renders it after every
            // IncrementCount call and the count shown stays current.
            __builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, IncrementCount));
            __builder.AddContent(9, "Click me");
            __builder.CloseElement();
        }

        /// <summary>
        /// Runs on each button click; the re-render that follows shows the new count.
        /// </summary>
        private void IncrementCount()
        {
            currentCount++;
            Console.WriteLine("text");
        }
    }
}
