/*
 * Property-only attribute that carries a column width as a string, stored exactly as passed to the
 * constructor.
 */
namespace FenviLix.Models.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnWidthAttribute : Attribute
    {
        public string Width { get; }

        public ColumnWidthAttribute(string width)
        {
            Width = width;
        }
    }

}
