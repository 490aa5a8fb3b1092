/*
 * Holds a file's name and its raw bytes together in memory.
 */
namespace FenviLix.Models
{
    public class FileContent
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }
}
