/*
 * Plain data classes for backup history entries, backup schedules, backup jobs and contract grid
 * rows, with no logic beyond default values and attributes. BackupSettings creates its own JobId
 * when constructed, while BackupScheduleSettings leaves JobId null until it is set. ContractsModel
 * gives every column a DisplayName label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenviLix.Models
{
    /// <summary>
    /// One entry per backup run, with its outcome in Status and Message and the name of its log
    /// file.
    /// </summary>
    public class BackupHistoryModel
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? Table { get; set; }
        public DateTime? Date { get; set; }
        public string? Status { get; set; }
        public string? FileName { get; set; }
        public string? Message { get; set; }
        public string? LogFileName { get; set; }
    }

    /// <summary>
    /// Frequency, Days and Months are free strings; nothing in this class checks their values or
    /// how they combine.
    /// </summary>
    public class BackupScheduleSettings
    {
        public string? JobId { get; set; }
        public List<EntityItem>? Entities { get; set; }
        public bool IsAutomatic { get; set; }
        public string? Name { get; set; }
        public string? Frequency { get; set; }
        /// <summary>
        /// A time of day held as a TimeSpan, separate from StartDate.
        /// </summary>
        public TimeSpan? Time { get; set; }
        public List<string>? Days { get; set; }
        /// <summary>
        /// Weeks between weekly runs, at least 1.
        /// </summary>
        public int RepeatEvery { get; set; } = 1;
        public List<string>? Months { get; set; }
        public DateTime? StartDate { get; set; }
        public bool IsExpire { get; set; }
        /// <summary>
        /// ExpireDate is nullable independently of IsExpire; nothing here keeps the two consistent.
        /// </summary>
        public DateTime? ExpireDate { get; set; }
        public string? Outputfolder { get; set; }
        public string[]? SelectBackupType { get; set; }
        /// <summary>
        /// Filters are string-to-string pairs, unlike the object-valued dictionary taken by
        /// DynamicApiRequestBuilder.Build.
        /// </summary>
        public Dictionary<string, string>? Filters { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string? FilePath { get; set; }
    }

    public class BackupSettings
    {
        /// <summary>
        /// Each new instance gets a fresh 32-character hex GUID ("N" format, no hyphens); a
        /// deserializer that sets JobId replaces it.
        /// </summary>
        public string JobId { get; set; } = Guid.NewGuid().ToString("N");
        public int? DisplayId { get; set; }
        public string? Name { get; set; }
        public string? Table { get; set; }
        public DateTime? StartDate { get; set; }
        public string? Status { get; set; }
        public string? FileName { get; set; }
        public string? Message { get; set; }
        public string? LogFileName { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string? FilePath { get; set; }
        /// <summary>
        /// The property name is lower-case, so its serialized name keeps that casing unless a
        /// naming policy changes it.
        /// </summary>
        public bool isAutomatic { get; set; } = false;
    }

    public class ContractsModel
    {
        [DisplayName("Contract_ID")]
        public string Contract_ID { get; set; }

        [DisplayName("Contract Title")]
        public string Contract_Title { get; set; }

        [DisplayName("Type")]
        public string TypeName { get; set; }

        [DisplayName("Status")]
        public string StatusName { get; set; }

        [DisplayName("Vendor")]
        public string VendorName { get; set; }  

        [DisplayName("Email")]
        public string Email { get; set; }

        [DisplayName("Start Date")]
        public string Contract_Start_Date { get; set; }

        [DisplayName("End Date")]
        public string Contract_End_Date { get; set; }

        [DisplayName("Amount")]
        public string Contract_Amount { get; set; }

        [DisplayName("Contract_Type_ID")]
        [FenviLix.Models.Attributes.HiddenInGrid]
        public string Contract_Type_ID { get; set; }

        [DisplayName("ContractGUID")]
        [FenviLix.Models.Attributes.HiddenInGrid]
        public string ContractGUID { get; set; }



    }
}
