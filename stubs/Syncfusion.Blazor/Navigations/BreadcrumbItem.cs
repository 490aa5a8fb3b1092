// Stand-in for Syncfusion Blazor Navigations: a breadcrumb entry.
namespace Syncfusion.Blazor.Navigations
{
    public class BreadcrumbItem
    {
        public string Text { get; set; }
        public string Url { get; set; }
    }
}
