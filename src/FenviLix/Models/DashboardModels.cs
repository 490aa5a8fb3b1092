/*
 * What the dashboard fills: record-count cards and chart points, and the backup history read
 * from the backup log. FieldRequest names one requested field and its alias.
 */
namespace FenviLix.Models
{
    public class FieldRequest
    {
        public string Attribute { get; set; }
        public string Alias { get; set; }
    }

    /// <summary>
    /// Every list starts empty instead of null, so a view can loop over a model whose data never
    /// loaded.
    /// </summary>
    public class ManagementDashboardModel
    {
        public List<SummaryCardModel> SummaryCards { get; set; } = new List<SummaryCardModel>();
        public List<ChartItem> ChartData { get; set; } = new List<ChartItem>();
        public List<BackupHistoryItem> BackupItems { get; set; } = new List<BackupHistoryItem>();
        public List<BackupItem> RecentItems { get; set; } = new List<BackupItem>();
        public List<BackupChartData> BackupChartData { get; set; } = new List<BackupChartData>();
    }

    public class SummaryCardModel
    {
        public string Title { get; set; }
        /// <summary>
        /// Count is an int and reads 0 when nothing sets it.
        /// </summary>
        public int Count { get; set; }
        public string IconCss { get; set; }
    }

    public class ChartItem
    {
        public string Category { get; set; }
        public int Count { get; set; }
    }

    public class BackupHistoryItem
    {
        public string FileName { get; set; }
        public string Table { get; set; }
        /// <summary>
        /// Date is a non-nullable DateTime, so when nothing sets it, it holds DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime Date { get; set; }
        public string Status { get; set; }
    }

    public class BackupItem
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// BackupChartData has the same shape as ChartItem, a category label with an integer count, but
    /// it is a separate type used by the BackupChartData list.
    /// </summary>
    public class BackupChartData
    {
        public string Category { get; set; }
        public int Count { get; set; }
    }
}
