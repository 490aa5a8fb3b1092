/*
 * Renders nothing, because DetailManager's render method adds no content.
 */
using Microsoft.AspNetCore.Components;

namespace FenviLix.Page
{
    public class DetailManager : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }
    }
}
