// Stand-in for Syncfusion Blazor Buttons' change event arguments of a check box or switch.
namespace Syncfusion.Blazor.Buttons
{
    public class ChangeEventArgs<T>
    {
        public T Checked { get; set; }
    }
}
