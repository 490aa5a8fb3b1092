/*
 * A table or view the server offers: its label, its API name and its display text.
 */
namespace FenviLix.Models
{
    public class EntityItem
    {
        public string EntityName { get; set; }
        public string EntityNameForAPI { get; set; }
        public string EntityNameDisplay { get; set; }
    }
}
