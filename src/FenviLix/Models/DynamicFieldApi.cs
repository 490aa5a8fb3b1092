/*
 * Holds one dynamic field definition: its label, type, identity, flags, default value, order and
 * grouping. OrderNumber and ConditionalCount are nullable.
 */
namespace FenviLix.Models
{
    public class DynamicFieldApi
    {
        public string DisplayName { get; set; }
        public string FieldType { get; set; }
        public string FieldGUID { get; set; }
        public bool Required { get; set; }
        public bool ShowOnAdd { get; set; }
        public bool Locked { get; set; }
        public string DefaultValue { get; set; }
        public int? OrderNumber { get; set; }
        public string DataGroup { get; set; }
        public int? ConditionalCount { get; set; }
        public string DataKey { get; set; }
        public string TableName { get; set; }
    }
}
