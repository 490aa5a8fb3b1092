/*
 * Option holders for CSV processing, plus an upload item that pairs an id with a local file path.
 * Both contain only properties. PaddingChar defaults to a space; every other flag starts false,
 * the strings start null and PaddingLength starts at 0.
 */
using System.IO;

namespace FenviLix.Models
{
    public class CsvParseOptions
    {
        public string Path { get; set; }
        public bool LookupInFolder { get; set; }
        public bool LookupInFile { get; set; }

        public bool IgnoreExtensions { get; set; }

        public string RemoveText { get; set; }
        public bool UseTextBefore { get; set; }
        public string TextBefore { get; set; }
        public bool UseTextAfter { get; set; }
        public string TextAfter { get; set; }
        public bool FirstOccurrence { get; set; }
        /// <summary>
        /// FirstOccurrence and LastOccurrence are separate booleans; nothing here stops both from
        /// being set.
        /// </summary>
        public bool LastOccurrence { get; set; }
        public bool UseRegex { get; set; }

        public bool ProcessSubFolders { get; set; }
        public bool TrimWhiteSpace { get; set; }
        public bool MakeNumeric { get; set; }
        public bool AddPadding { get; set; }
        public bool PaddingBeginning { get; set; }
        public bool PaddingEnd { get; set; }
        public int PaddingLength { get; set; }
        /// <summary>
        /// With the space default, padding needs only AddPadding, a side and PaddingLength set.
        /// </summary>
        public char PaddingChar { get; set; } = ' ';
    }
    /// <summary>
    /// Represents a CSV upload item with Id and file path.
    /// </summary>
    public class CsvUploadItem
    {
        /// <summary>
        /// Unique identifier for each file.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Local file path of the CSV file.
        /// </summary>
        public string FilePath { get; set; }
    }
}
