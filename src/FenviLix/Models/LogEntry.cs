/*
 * One line of the file importer's log, as the Logs tab shows it.
 */
namespace FenviLix.Models
{
    public class LogEntry
    {
        public DateTime Timestamp { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
    }
}
