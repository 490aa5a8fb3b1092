/*
 * What the record detail page exchanges: the filter that picks a record (a Clause of Rules), a
 * record's attached file, and a downloaded file's bytes.
 */
namespace FenviLix.Models
{
    public class DynamicRequestBody
    {
        public Clause Clause { get; set; }
    }

    public class Clause
    {
        public string Condition { get; set; }
        public List<Rule> Rules { get; set; }
    }

    public class Rule
    {
        public string Id { get; set; }
        public string Field { get; set; }
        public string Operator { get; set; }
        public object Value { get; set; }
    }

    public class UploadModel
    {
        public string FileName { get; set; }
    }

    public class FileDownload
    {
        public byte[] Bytes { get; set; }
        public string? FileName { get; set; }
        public string? ContentType { get; set; }
    }
}
